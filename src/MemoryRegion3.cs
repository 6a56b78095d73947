public sealed class MemoryRegion3 : SequenceNode
{
    public static readonly OpCode[] FieldTable;

    private uint _address;
    private uint _length;
    private uint _flags;
    private uint _timestamp;
    private uint _checksum;
    private uint _version;
    private PrimitiveType _header;
    private uint _count;
    private ushort _kind;
    private EntryFlags _payload;

    public NativeTextValue Parent;

    public uint GetAddress()
    {
        return _address;
    }

    private void SetAddress(uint value)
    {
        _address = value;
    }

    public uint GetLength()
    {
        return _length;
    }

    private void SetLength(uint value)
    {
        _length = value;
    }

    public uint GetFlags()
    {
        return _flags;
    }

    private void SetFlags(uint value)
    {
        _flags = value;
    }

    public uint GetTimestamp()
    {
        return _timestamp;
    }

    private void SetTimestamp(uint value)
    {
        _timestamp = value;
    }

    public uint GetChecksum()
    {
        return _checksum;
    }

    private void SetChecksum(uint value)
    {
        _checksum = value;
    }

    public uint GetVersion()
    {
        return _version;
    }

    private void SetVersion(uint value)
    {
        _version = value;
    }

    public PrimitiveType GetHeader()
    {
        return _header;
    }

    private void SetHeader(PrimitiveType value)
    {
        _header = value;
    }

    public uint GetCount()
    {
        return _count;
    }

    private void SetCount(uint value)
    {
        _count = value;
    }

    public ushort GetKind()
    {
        return _kind;
    }

    private void SetKind(ushort value)
    {
        _kind = value;
    }

    public EntryFlags GetPayload()
    {
        return _payload;
    }

    private void SetPayload(EntryFlags value)
    {
        _payload = value;
    }

    public static MemoryRegion3 Create(IBinaryStream stream, ResourceIndex layoutInfo, int index, OpCode owner)
    {
        var region = new MemoryRegion3();
        region.SetLayoutInfo(layoutInfo);
        region.SetIndex(index);
        region.SetOwner(owner);
        region.SetAddress(stream.ReadUInt32());
        region.SetLength(stream.ReadUInt32());
        region.SetFlags(stream.ReadUInt32());
        region.SetTimestamp(stream.ReadUInt32());
        region.SetChecksum(stream.ReadUInt32());
        region.SetVersion(stream.ReadUInt32());
        region.SetHeader(PrimitiveType.FromToken(stream));
        region.SetCount(stream.ReadUInt32());
        region.SetKind(stream.ReadUInt16());
        region.SetPayload((EntryFlags)stream.ReadByte());
        region.Parent = stream.ReadNativeText();
        return region;
    }

    protected override long GetSpanEnd()
    {
        return GetLength();
    }

    protected override long GetSpanLength()
    {
        return GetAddress();
    }
}
