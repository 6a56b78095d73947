/*
 * Positioned reads of whole rows: one object, a run of objects, or a run of pointer-sized values
 * at a file offset. Each holds the reader's lock for the seek and the reads after it.
 */
using System;

public partial class ReflectiveBinaryReader
{
    public T ReadObjectAt<T>(long position) where T : new()
    {
        return ReadObjectsAt<T>(position, 1)[0];
    }

    /// <summary>
    /// Reads count rows back to back from position; a count of 0 or less gives an empty array.
    /// </summary>
    public T[] ReadObjectsAt<T>(long position, long count) where T : new()
    {
        if (count <= 0)
        {
            return Array.Empty<T>();
        }

        bool lockTaken = false;
        syncLock.Enter(ref lockTaken);
        if (!lockTaken)
        {
            throw new Exception(ResourceStringTable.GetString(104913160));
        }

        try
        {
            Position = position;
            T[] result = new T[count];
            for (long i = 0; i < count; i++)
            {
                result[i] = ReadObject<T>(false);
            }

            return result;
        }
        finally
        {
            syncLock.Exit();
        }
    }

    /// <summary>
    /// Reads count pointer-sized values: 4 bytes each when useSmallIntegers is set, else 8.
    /// </summary>
    public ulong[] ReadPointersAt(long position, long count)
    {
        if (count <= 0)
        {
            return Array.Empty<ulong>();
        }

        bool lockTaken = false;
        syncLock.Enter(ref lockTaken);
        if (!lockTaken)
        {
            throw new Exception(ResourceStringTable.GetString(104913160));
        }

        try
        {
            Position = position;
            ulong[] result = new ulong[count];
            for (long i = 0; i < count; i++)
            {
                result[i] = useSmallIntegers ? ReadUInt32() : ReadUInt64();
            }

            return result;
        }
        finally
        {
            syncLock.Exit();
        }
    }
}
