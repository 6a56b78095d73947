/*
 * IBinaryStream over a window of a byte array, little-endian. Slices and duplicates share the
 * array and keep their own position. Strings in symbol records are zero-terminated: GetFirstHandle
 * reads a single-byte (UTF-8) one, GetSecondHandle a UTF-16 one.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Runtime.InteropServices;

public sealed class ByteArrayStream : IBinaryStream
{
    private readonly byte[] data;
    private readonly int start;
    private readonly int length;
    private long position;

    public ByteArrayStream(byte[] data)
        : this(data, 0, data.Length)
    {
    }

    public ByteArrayStream(byte[] data, int start, int length)
    {
        if (start < 0 || length < 0 || start + length > data.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(length));
        }
        this.data = data;
        this.start = start;
        this.length = length;
    }

    public long Position
    {
        get { return position; }
        set
        {
            if (value < 0 || value > length)
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
            position = value;
        }
    }

    public long GetLength()
    {
        return length;
    }

    public long GetBaseOffset()
    {
        return start;
    }

    private ReadOnlySpan<byte> Take(int count)
    {
        if (count < 0 || position + count > length)
        {
            throw new EndOfStreamException();
        }
        ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(data, start + (int)position, count);
        position += count;
        return span;
    }

    public byte ReadByte()
    {
        return Take(1)[0];
    }

    public short ReadInt16()
    {
        return BinaryPrimitives.ReadInt16LittleEndian(Take(2));
    }

    public ushort ReadUInt16()
    {
        return BinaryPrimitives.ReadUInt16LittleEndian(Take(2));
    }

    public int ReadInt32()
    {
        return BinaryPrimitives.ReadInt32LittleEndian(Take(4));
    }

    public uint ReadUInt32()
    {
        return BinaryPrimitives.ReadUInt32LittleEndian(Take(4));
    }

    public long ReadTimestamp()
    {
        return BinaryPrimitives.ReadInt64LittleEndian(Take(8));
    }

    public ulong ReadUInt64()
    {
        return BinaryPrimitives.ReadUInt64LittleEndian(Take(8));
    }

    public NativeTextValue GetFirstHandle()
    {
        int end = (int)position;
        while (end < length && data[start + end] != 0)
        {
            end++;
        }
        MemoryBuffer text = ReadSegment((uint)(end - (int)position));
        if (position < length)
        {
            position++;
        }
        return new NativeTextValue(text, NativeTextValue.HexValueFlags.None);
    }

    public NativeTextValue GetSecondHandle()
    {
        int end = (int)position;
        while (end + 1 < length && (data[start + end] != 0 || data[start + end + 1] != 0))
        {
            end += 2;
        }
        MemoryBuffer text = ReadSegment((uint)(end - (int)position));
        if (position + 2 <= length)
        {
            position += 2;
        }
        return new NativeTextValue(text, NativeTextValue.HexValueFlags.Unicode);
    }

    /// <summary>
    /// Moves forward by offset bytes.
    /// </summary>
    public void SeekTo(uint offset)
    {
        Position = position + offset;
    }

    public unsafe void WriteBuffer(byte* buffer, uint length)
    {
        Take((int)length).CopyTo(new Span<byte>(buffer, (int)length));
    }

    public MemoryBuffer ReadSegment(uint length)
    {
        return new MemoryBuffer(Take((int)length).ToArray());
    }

    public IBinaryStream Duplicate()
    {
        return new ByteArrayStream(data, start, length) { Position = position };
    }

    /// <summary>
    /// A stream over the next count bytes; this stream moves past them.
    /// </summary>
    public ByteArrayStream Slice(long count)
    {
        if (count < 0 || position + count > length)
        {
            throw new EndOfStreamException();
        }
        ByteArrayStream slice = new ByteArrayStream(data, start + (int)position, (int)count);
        position += count;
        return slice;
    }
}
