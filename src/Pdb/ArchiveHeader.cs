using System;
using System.Linq;

public sealed class ArchiveHeader
{
    private byte[] _keyBytes;
    private uint _blockSize;
    private uint _mode;
    private uint _capacity;
    private uint _byteLength;
    private uint _trailerSize;
    private uint _blockCount;

    public byte[] GetKeyBytes()
    {
        return _keyBytes;
    }

    private void SetKeyBytes(byte[] value)
    {
        _keyBytes = value;
    }

    public uint GetBlockSize()
    {
        return _blockSize;
    }

    private void SetBlockSize(uint value)
    {
        _blockSize = value;
    }

    public uint GetMode()
    {
        return _mode;
    }

    private void SetMode(uint value)
    {
        _mode = value;
    }

    public uint GetCapacity()
    {
        return _capacity;
    }

    private void SetCapacity(uint value)
    {
        _capacity = value;
    }

    public uint GetByteLength()
    {
        return _byteLength;
    }

    private void SetByteLength(uint value)
    {
        _byteLength = value;
    }

    public uint GetTrailerSize()
    {
        return _trailerSize;
    }

    private void SetTrailerSize(uint value)
    {
        _trailerSize = value;
    }

    public uint GetBlockCount()
    {
        return _blockCount;
    }

    private void SetBlockCount(uint value)
    {
        _blockCount = value;
    }

    public string ToText()
    {
        // Widens each byte to one char, so the text always has exactly as many characters as the
        // key bytes.
        return new string(GetKeyBytes().Select(b => (char)b).ToArray());
    }

    public ulong GetTotalSize()
    {
        uint count = GetBlockCount();
        // The two uint values are multiplied before the product is widened to ulong.
        return count * GetBlockSize();
    }

    public uint GetRequiredBlocks()
    {
        return BlocksNeeded(GetByteLength());
    }

    public uint BlocksNeeded(uint size)
    {
        // Rounds up. For example, 5000 bytes with 4096-byte blocks gives (5000 + 4095) / 4096 = 2,
        // and 0 bytes gives 0.
        return (size + GetBlockSize() - 1u) / GetBlockSize();
    }

    public ulong ScaleByBlockSize(uint blocks)
    {
        // Widens to ulong first, so the multiplication is done in 64 bits.
        ulong value = blocks;
        return value * GetBlockSize();
    }

    public static ArchiveHeader ReadFrom(IBinaryStream stream)
    {
        // Fields are read in a fixed order: 32 key bytes, then six uint values, each assigned to
        // the field that matches its position.
        var header = new ArchiveHeader();
        header.SetKeyBytes(ReaderExtensions.ReadBytes(stream, 32));
        header.SetBlockSize(stream.ReadUInt32());
        header.SetMode(stream.ReadUInt32());
        header.SetCapacity(stream.ReadUInt32());
        header.SetByteLength(stream.ReadUInt32());
        header.SetTrailerSize(stream.ReadUInt32());
        header.SetBlockCount(stream.ReadUInt32());
        return header;
    }

    public void Validate()
    {
        // A wrong length and a content mismatch raise the same message.
        if (GetKeyBytes().Length != 32)
        {
            throw new Exception(ResourceStringTable.GetString(104923114));
        }

        for (int i = 0; i < GetKeyBytes().Length; i++)
        {
            // Compares each resource character with the byte at the same position.
            if (ResourceStringTable.GetString(104922895)[i] != GetKeyBytes()[i])
            {
                throw new Exception(ResourceStringTable.GetString(104923114));
            }
        }

        // Runs before GetRequiredBlocks below, so BlocksNeeded never divides by zero here.
        if (!IsValidSectorSize(GetBlockSize()))
        {
            throw new Exception(ResourceStringTable.GetString(104922934));
        }

        if ((GetByteLength() & 3u) != 0u)
        {
            throw new Exception(ResourceStringTable.GetString(104922960));
        }

        // The limit is a quarter of the block size. For example, 4096-byte blocks allow at most
        // 1024 required blocks, so the byte length can be at most 4194304.
        if (GetRequiredBlocks() > GetBlockSize() / 4u)
        {
            throw new Exception(ResourceStringTable.GetString(104923007));
        }

        if (GetBlockCount() == 0u)
        {
            throw new Exception(ResourceStringTable.GetString(104922780));
        }

        // The block count must be at least 1 and strictly below the capacity.
        if (GetBlockCount() >= GetCapacity())
        {
            throw new Exception(ResourceStringTable.GetString(104922810));
        }

        if (GetMode() != 1u && GetMode() != 2u)
        {
            throw new Exception(ResourceStringTable.GetString(104922846));
        }
    }

    /// <summary>
    /// Accepts only 512, 1024, 2048 and 4096. For example, 2048 takes the first branch and passes,
    /// while 1536 takes the second and fails.
    /// </summary>
    public static bool IsValidSectorSize(uint size)
    {
        if (size > 1024u)
        {
            return size == 2048u || size == 4096u;
        }

        return size == 512u || size == 1024u;
    }
}
