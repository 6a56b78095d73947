/*
 * Stream helpers for reading arrays and length-prefixed strings. ReadString reads an Int32 length.
 * A positive length counts single bytes decoded as ASCII, and a negative length counts two-byte
 * characters. In both cases the count includes a terminating zero, which must be present and is
 * dropped from the result. SkipString moves past such a string without decoding it.
 */
using System;
using System.IO;
using System.Text;

internal static partial class StreamExtensions
{
    /// <summary>
    /// readItem is called count times in order, and each result fills the next slot of the array.
    /// </summary>
    internal static T[] ReadArray<T>(this Stream stream, int count, Func<T> readItem)
    {
        if (count == 0)
        {
            // A count of zero returns the shared empty array without calling readItem.
            return Array.Empty<T>();
        }

        T[] array = new T[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = readItem();
        }

        return array;
    }

    internal static byte[] ReadBytes(this Stream stream, int count)
    {
        byte[] array = new byte[count];
        int offset = 0;
        while (offset < count)
        {
            int read = stream.Read(array, offset, count - offset);
            if (read <= 0)
            {
                break;
            }

            offset += read;
        }

        return array;
    }

    internal static string ReadString(this Stream stream)
    {
        int num = ReadInt32(stream);
        char[] array;
        int num2;
        bool isUnicode = num < 0;
        if (isUnicode)
        {
            // int.MinValue has no positive counterpart in int, so it cannot be negated and is
            // rejected.
            if (num == int.MinValue)
            {
                throw new Error2((string)null, (Exception)new Cause(ResourceStringTable.GetString(104917631)));
            }

            num = -num;
        }

        switch (num)
        {
            case 0:
                return string.Empty;
            // A length of 1 means the string is only its terminator, which must be a zero byte.
            case 1:
                if (stream.ReadByte() != 0)
                {
                    throw new Error2((string)null, (Exception)new Cause(ResourceStringTable.GetString(104916379)));
                }

                return string.Empty;
            default:
                {
                    if (isUnicode)
                    {
                        array = new char[num];
                        for (num2 = 0; num2 < num; num2++)
                        {
                            array[num2] = ReadChar(stream);
                        }

                        // Example: a length of -3 reads three characters, the third must be 0, and
                        // a two-character string is returned.
                        if (array[array.Length - 1] != 0)
                        {
                            throw new Error2((string)null, (Exception)new Cause(ResourceStringTable.GetString(104916379)));
                        }

                        return new string(array, 0, array.Length - 1);
                    }

                    byte[] array2 = ReadBytes(stream, num);
                    // Example: a length of 4 reading 'a', 'b', 'c', 0 returns "abc".
                    if (array2[array2.Length - 1] != 0)
                    {
                        throw new Error2((string)null, (Exception)new Cause(ResourceStringTable.GetString(104916379)));
                    }

                    return Encoding.ASCII.GetString(array2, 0, array2.Length - 1);
                }
        }
    }

    internal static void SkipString(this Stream stream)
    {
        int length = ReadInt32(stream);
        // A positive length skips that many bytes, and a negative one skips twice as many. For
        // example, 5 skips 5 bytes and -5 skips 10.
        stream.Position += ((length > 0) ? length : (-length * 2));
    }
}
