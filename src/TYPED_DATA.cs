/*
 * Mirrors an item record in native memory. FromItem copies an item's id, flags and bytes into a
 * new record, placing the bytes in a buffer allocated with AllocHGlobal. ReadItems walks a
 * contiguous native array of records and builds an Item from each one. Dispose frees the buffer
 * and zeroes the pointer, so calling it a second time does nothing. The order and types of the
 * fields set the native layout.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A sequential record with managed fields and an unmanaged data buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public sealed class TYPED_DATA : IDisposable
{
    public int Id;
    public int Length;
    public short Flags;
    public IntPtr Buffer = System.IntPtr.Zero;

    internal TYPED_DATA() { }

    public byte[] Value
    {
        get
        {
            // A length of 0 returns null rather than an empty array, so an item holding an empty
            // array comes back from FromItem as null.
            if (Length == 0)
                return null;

            var buff = new byte[Length];
            Marshal.Copy(Buffer, buff, 0, Length);
            return buff;
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }

    private void Dispose(bool disposing)
    {
        if (Buffer != System.IntPtr.Zero)
        {
            Marshal.FreeHGlobal(Buffer);
            Buffer = System.IntPtr.Zero;
        }

        if (disposing)
            GC.SuppressFinalize(this);
    }

    internal static TYPED_DATA FromItem(Item item)
    {
        var result = new TYPED_DATA();
        result.Id = item.Id;
        result.Length = 0;
        result.Flags = item.GetFlags();
        var data = item.Value;
        if (data != null)
        {
            result.Length = data.Length;
            result.Buffer = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, result.Buffer, data.Length);
        }
        return result;
    }

    internal static Item[] ReadItems(IntPtr ptr, int size)
    {
        var result = new Item[size];
        for (var i = 0; i < size; i++)
        {
            TYPED_DATA unmanaged = null;
            try
            {
                unmanaged = (TYPED_DATA)NativeMarshaller.PtrToStructure(ptr, typeof(TYPED_DATA));
                var item = new Item { Id = unmanaged.Id };
                item.SetLength(unmanaged.Length);
                item.SetFlags(unmanaged.Flags);
                item.Value = unmanaged.Value;
                result[i] = item;
                // Do not free; only the caller is allowed to, after he's done
                // with the object.
                unmanaged.Buffer = System.IntPtr.Zero;
            }
            finally
            {
                unmanaged?.Dispose();
            }
            // Records sit back to back, so the pointer moves forward by one record's marshalled
            // size each time; with size 0, an empty array is returned and ptr is never read.
            ptr += Marshal.SizeOf(typeof(TYPED_DATA));
        }
        return result;
    }
}
