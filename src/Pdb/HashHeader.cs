/// <summary>
/// The header of the TPI (and IPI) stream: version, header size, the range of type indices, the
/// size of the type records, the hash stream and the layout of its hash values.
/// </summary>
public sealed class HashHeader
{
    private uint version;
    private uint headerSize;
    private uint firstIndex;
    private uint endIndex;
    private uint recordBytes;
    private ushort hashStream;
    private uint hashKeySize;
    private uint bucketCount;
    private uint hashValueOffset;
    private uint hashValueLength;

    public uint GetVersion() => version;

    public uint GetHeaderSize() => headerSize;

    public uint GetFirstIndex() => firstIndex;

    public uint GetEndIndex() => endIndex;

    public uint GetRecordBytes() => recordBytes;

    public ushort GetHashStream() => hashStream;

    public uint GetHashKeySize() => hashKeySize;

    public uint GetBucketCount() => bucketCount;

    public uint GetHashValueOffset() => hashValueOffset;

    public uint GetHashValueLength() => hashValueLength;

    public static HashHeader Read(IBinaryStream stream)
    {
        HashHeader header = new HashHeader();
        header.version = stream.ReadUInt32();
        header.headerSize = stream.ReadUInt32();
        header.firstIndex = stream.ReadUInt32();
        header.endIndex = stream.ReadUInt32();
        header.recordBytes = stream.ReadUInt32();
        header.hashStream = stream.ReadUInt16();
        // The auxiliary hash stream is not used.
        stream.ReadUInt16();
        header.hashKeySize = stream.ReadUInt32();
        header.bucketCount = stream.ReadUInt32();
        header.hashValueOffset = stream.ReadUInt32();
        header.hashValueLength = stream.ReadUInt32();
        return header;
    }
}
