/*
 * Reads the PropertyItem records GDI+ writes into a buffer (GdipGetPropertyItem): each record
 * names its tag, value length and type and points at its value bytes, which lie in the same
 * buffer, so the values are copied before the buffer is freed.
 */
using System;
using System.Runtime.InteropServices;

namespace App
{
    internal static class NativeArrayReader
    {
        public static BufferRecord[] FromPointer(IntPtr buffer, int count)
        {
            var records = new BufferRecord[count];
            int size = Marshal.SizeOf<PropertyItem>();
            for (int i = 0; i < count; i++)
            {
                var item = Marshal.PtrToStructure<PropertyItem>(buffer + i * size);
                var value = new byte[item.Length];
                if (item.Length > 0 && item.Value != IntPtr.Zero)
                    Marshal.Copy(item.Value, value, 0, item.Length);
                records[i] = new BufferRecord(item.Id, item.Type, value);
            }
            return records;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PropertyItem
        {
            public int Id;
            public int Length;
            public short Type;
            public IntPtr Value;
        }
    }
}
