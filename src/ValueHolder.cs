/*
 * A hardware table record whose formatted bytes are laid out as the packed struct T. GetValue
 * marshals them onto T once; a record shorter than T (an older table version) leaves the missing
 * trailing fields zero. GetNameAt and GetNames read the record's strings.
 */
using System;
using System.Runtime.InteropServices;

public abstract class ValueHolder<T> : FrameReader where T : struct
{
    private T? value;

    public T GetValue()
    {
        if (!value.HasValue)
        {
            byte[] bytes = GetFormatted();
            int size = Marshal.SizeOf<T>();
            byte[] padded = new byte[size];
            Array.Copy(bytes, padded, Math.Min(bytes.Length, size));
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(padded, 0, buffer, size);
                value = Marshal.PtrToStructure<T>(buffer);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        return value.Value;
    }

    /// <summary>
    /// Resolves a one-based string reference; 0 (no string) and references past the record's
    /// strings give null.
    /// </summary>
    protected string GetNameAt(byte index)
    {
        string[] strings = GetStrings();
        if (index == 0 || index > strings.Length)
        {
            return null;
        }
        return strings[index - 1];
    }

    /// <summary>
    /// All strings of the record, as a copy.
    /// </summary>
    protected string[] GetNames()
    {
        return (string[])GetStrings().Clone();
    }
}
