/*
 * The multi-stream file (MSF 7.00) that holds a PDB's streams. The superblock (ArchiveHeader)
 * gives the block size and the block that lists the directory's blocks; the directory gives each stream's size and
 * blocks. Each stream is gathered into one array when it is first asked for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public sealed class MsfFile
{
    private static readonly byte[] Magic = Encoding.ASCII.GetBytes("Microsoft C/C++ MSF 7.00\r\n\u001aDS\0\0\0");

    /// <summary>
    /// Stream index that stands for "no stream" in PDB headers.
    /// </summary>
    public const ushort NoStream = 0xffff;

    private readonly byte[] data;
    private readonly int blockSize;
    private readonly uint[] streamSizes;
    private readonly uint[][] streamBlocks;
    private readonly Dictionary<int, byte[]> streams = new Dictionary<int, byte[]>();

    public MsfFile(byte[] data)
    {
        this.data = data;
        if (data.Length < 56 || !new ReadOnlySpan<byte>(data, 0, Magic.Length).SequenceEqual(Magic))
        {
            throw new InvalidDataException();
        }
        ArchiveHeader header = ArchiveHeader.ReadFrom(new ByteArrayStream(data));
        blockSize = (int)header.GetBlockSize();
        uint directoryBytes = header.GetByteLength();
        // The last superblock word is the block map's block number, so GetTotalSize is its offset.
        if (!ArchiveHeader.IsValidSectorSize(header.GetBlockSize()) || header.ScaleByBlockSize(header.GetCapacity()) > (ulong)data.Length || header.GetBlockCount() >= header.GetCapacity())
        {
            throw new InvalidDataException();
        }

        // The block map lists the blocks of the directory; the directory is read as one stream.
        uint directoryBlockCount = header.GetRequiredBlocks();
        var map = new ByteArrayStream(data) { Position = (long)header.GetTotalSize() };
        uint[] directoryBlocks = new uint[directoryBlockCount];
        for (int i = 0; i < directoryBlocks.Length; i++)
        {
            directoryBlocks[i] = map.ReadUInt32();
        }
        var directory = new ByteArrayStream(Gather(directoryBlocks, directoryBytes));
        uint streamCount = directory.ReadUInt32();
        streamSizes = new uint[streamCount];
        for (int i = 0; i < streamSizes.Length; i++)
        {
            streamSizes[i] = directory.ReadUInt32();
        }
        streamBlocks = new uint[streamCount][];
        for (int i = 0; i < streamBlocks.Length; i++)
        {
            streamBlocks[i] = new uint[BlockCount(GetStreamSize(i))];
            for (int j = 0; j < streamBlocks[i].Length; j++)
            {
                streamBlocks[i][j] = directory.ReadUInt32();
            }
        }
    }

    public int GetStreamCount()
    {
        return streamSizes.Length;
    }

    /// <summary>
    /// A nil stream (size 0xffffffff) has size 0.
    /// </summary>
    public uint GetStreamSize(int index)
    {
        uint size = streamSizes[index];
        return size == uint.MaxValue ? 0u : size;
    }

    /// <summary>
    /// The stream's bytes, or null for an index past the last stream.
    /// </summary>
    public IBinaryStream GetStream(int index)
    {
        if (index < 0 || index >= streamSizes.Length)
        {
            return null;
        }
        byte[] bytes;
        lock (streams)
        {
            if (!streams.TryGetValue(index, out bytes))
            {
                bytes = Gather(streamBlocks[index], GetStreamSize(index));
                streams[index] = bytes;
            }
        }
        return new ByteArrayStream(bytes);
    }

    /// <summary>
    /// The stream as a block of symbol records; null for NoStream or a missing stream.
    /// </summary>
    public CodeBlock2 GetSection(ushort index)
    {
        if (index == NoStream)
        {
            return null;
        }
        IBinaryStream stream = GetStream(index);
        return stream == null ? null : new CodeBlock2(stream);
    }

    private uint BlockCount(uint size)
    {
        return (uint)(((long)size + blockSize - 1) / blockSize);
    }

    private byte[] Gather(uint[] blocks, uint size)
    {
        byte[] result = new byte[size];
        int done = 0;
        foreach (uint block in blocks)
        {
            int count = Math.Min(blockSize, (int)size - done);
            long start = (long)block * blockSize;
            if (start + count > data.Length)
            {
                throw new InvalidDataException();
            }
            Buffer.BlockCopy(data, (int)start, result, done, count);
            done += count;
        }
        return result;
    }
}
