/*
 * Converts between primitive values or ASCII strings and byte arrays. FromBytes pins the array and
 * reinterprets its leading bytes in the machine's byte order as T. ToBytes casts the value through
 * object to its exact type and hands it to a GetBytes overload for that width. A type neither
 * method recognises falls through to a final null result.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public static partial class BinaryConverter
{
    /// <summary>
    /// The array must hold at least as many bytes as T occupies, for example 8 for long or double
    /// and 2 for char. Only the leading bytes are read and the rest are ignored, and an empty array
    /// fails at bytes[0] before any type is tested.
    /// </summary>
    public static unsafe T FromBytes<T>(byte[] bytes)
    {
        fixed (byte* data = &bytes[0])
        {
            if (typeof(T) == typeof(byte))
            {
                return (T)(object)*data;
            }

            if (typeof(T) == typeof(short))
            {
                return (T)(object)*(short*)data;
            }

            if (typeof(T) == typeof(ushort))
            {
                return (T)(object)*(ushort*)data;
            }

            if (typeof(T) == typeof(int))
            {
                return (T)(object)*(int*)data;
            }

            if (typeof(T) == typeof(uint))
            {
                return (T)(object)*(uint*)data;
            }

            if (typeof(T) == typeof(long))
            {
                return (T)(object)*(long*)data;
            }

            if (typeof(T) == typeof(ulong))
            {
                return (T)(object)*(ulong*)data;
            }

            if (typeof(T) == typeof(float))
            {
                return (T)(object)*(float*)data;
            }

            if (typeof(T) == typeof(double))
            {
                return (T)(object)*(double*)data;
            }

            if (typeof(T) == typeof(bool))
            {
                // Only the first byte counts and any nonzero value is true, so {2} reads as true.
                return (T)(object)(*data != 0);
            }

            if (typeof(T) == typeof(char))
            {
                // Two bytes form one UTF-16 code unit; {0x41, 0x00} gives 'A' on a little-endian
                // machine.
                return (T)(object)(char)*(ushort*)data;
            }

            if (typeof(T) == typeof(sbyte))
            {
                return (T)(object)*(sbyte*)data;
            }

            if (typeof(T) == typeof(string))
            {
                // Decodes the whole array, not a fixed width, and the ASCII decoder turns bytes
                // above 0x7F into '?'.
                return (T)(object)Encoding.ASCII.GetString(bytes);
            }

            if (typeof(T) == typeof(nint))
            {
                return (T)(object)*(nint*)data;
            }
        }

        return (T)(object)null;
    }

    public static byte[] ToBytes<T>(T value)
    {
        if (typeof(T) == typeof(byte))
        {
            return new byte[] { (byte)(object)value };
        }

        if (typeof(T) == typeof(sbyte))
        {
            return new byte[] { (byte)(sbyte)(object)value };
        }

        if (typeof(T) == typeof(short) || typeof(T) == typeof(char))
        {
            return GetBytes(value is char c ? (short)c : (short)(object)value);
        }

        // ushort and uint below go to BitConverter at their own width, 2 and 4 bytes, which
        // FromBytes reads back.
        if (typeof(T) == typeof(ushort))
        {
            return BitConverter.GetBytes((ushort)(object)value);
        }

        if (typeof(T) == typeof(int))
        {
            return GetBytes((int)(object)value);
        }

        if (typeof(T) == typeof(uint))
        {
            return BitConverter.GetBytes((uint)(object)value);
        }

        if (typeof(T) == typeof(long))
        {
            return GetBytes((long)(object)value);
        }

        if (typeof(T) == typeof(ulong))
        {
            return GetBytes((ulong)(object)value);
        }

        if (typeof(T) == typeof(float))
        {
            return GetBytes((float)(object)value);
        }

        if (typeof(T) == typeof(double))
        {
            return GetBytes((double)(object)value);
        }

        if (typeof(T) == typeof(bool))
        {
            return GetBytes((bool)(object)value);
        }

        if (typeof(T) == typeof(nint))
        {
            return GetBytes((nint)(object)value);
        }

        // Only string is left here; any other T returns null.
        if (typeof(T) != typeof(string))
        {
            return null;
        }

        // The ASCII encoder writes '?' for characters above 0x7F, so such strings do not come back
        // unchanged.
        return Encoding.ASCII.GetBytes((string)(object)value);
    }

    private static byte[] GetBytes(nint value)
    {
        int size = Marshal.SizeOf<nint>();
        return size == sizeof(long) ? BitConverter.GetBytes((long)value) : BitConverter.GetBytes((int)value);
    }

    /// <summary>
    /// Reinterprets the float's bits as an int so the int overload emits its IEEE 754 pattern; 1.0f
    /// goes through as 0x3F800000.
    /// </summary>
    private static unsafe byte[] GetBytes(float value)
    {
        return GetBytes(*(int*)&value);
    }

    /// <summary>
    /// Same bit reinterpretation for double through the long overload; 1.0 goes through as
    /// 0x3FF0000000000000.
    /// </summary>
    private static unsafe byte[] GetBytes(double value)
    {
        return GetBytes(*(long*)&value);
    }

    private static byte[] GetBytes(bool value)
    {
        // Always one byte, 1 or 0, which FromBytes<bool> reads back correctly.
        return new byte[] { (byte)(value ? 1 : 0) };
    }
}
