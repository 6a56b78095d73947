public sealed class PackedRecord
{
    public ulong Header; // 8 bytes
    public uint Flags; // 4 bytes

    private RecordLink _entry;
    private uint _pageIndex;
    private PageKind _kind;
    private uint _level;
    private uint _flag;
    private uint _tail;

    public RecordLink GetEntry()
    {
        return _entry;
    }

    public void SetEntry(RecordLink value)
    {
        _entry = value;
    }

    public uint GetPageIndex()
    {
        return _pageIndex;
    }

    public void SetPageIndex(uint value)
    {
        _pageIndex = value;
    }

    public PageKind GetKind()
    {
        return _kind;
    }

    public void SetKind(PageKind value)
    {
        _kind = value;
    }

    public uint GetLevel()
    {
        return _level;
    }

    public void SetLevel(uint value)
    {
        _level = value;
    }

    public uint GetFlag()
    {
        return _flag;
    }

    public void SetFlag(uint value)
    {
        _flag = value;
    }

    public uint GetTail()
    {
        return _tail;
    }

    public void SetTail(uint value)
    {
        _tail = value;
    }

    public void Unpack()
    {
        SetPageIndex(Flags & 65535u); // 0-15
        SetKind((PageKind)(Flags >> 16 & 255u)); // 16-23
        SetLevel(Flags >> 24 & 63u); // 24-29
        SetFlag(Flags >> 30 & 1u); // 30
        SetTail(Flags >> 31); // 31
        SetEntry(new RecordLink { Offset = Header });
    }

    public sealed class RecordLink
    {
        public ulong Offset;

        public long ReadOffsetAsLong()
        {
            return (long)Offset;
        }

        public ulong ReadOffset()
        {
            return Offset;
        }

        public ulong ReadAbsoluteOffset()
        {
            return Offset;
        }

        public long ReadSignedOffset()
        {
            return (long)Offset;
        }

        public ulong ReadStoredOffset()
        {
            return Offset;
        }
    }
}
