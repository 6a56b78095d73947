/// <summary>
/// A fixed-size record header of three 32-bit fields followed by two 16-bit fields, read from a
/// binary stream; fields are set only through Read.
/// </summary>
public struct RecordHeader
{
    private uint mId;

    private uint mSize;

    private uint mOffset;

    private ushort mFlags;

    private ushort mCount;

    public readonly uint GetHeaderId() => mId;

    private void SetHeaderId(uint value) => mId = value;

    public readonly uint GetHeaderSize() => mSize;

    private void SetHeaderSize(uint value) => mSize = value;

    public readonly uint GetHeaderOffset() => mOffset;

    private void SetHeaderOffset(uint value) => mOffset = value;

    public readonly ushort GetHeaderFlags() => mFlags;

    private void SetHeaderFlags(ushort value) => mFlags = value;

    public readonly ushort GetHeaderCount() => mCount;

    private void SetHeaderCount(ushort value) => mCount = value;

    /// <summary>
    /// Fields are read in declaration order, 3 × 4 + 2 × 2 = 16 bytes, so the stream must be
    /// positioned at the header's first byte.
    /// </summary>
    public static RecordHeader Read(IBinaryStream stream)
    {
        RecordHeader header = default;
        header.SetHeaderId(stream.ReadUInt32());
        header.SetHeaderSize(stream.ReadUInt32());
        header.SetHeaderOffset(stream.ReadUInt32());
        header.SetHeaderFlags(stream.ReadUInt16());
        header.SetHeaderCount(stream.ReadUInt16());
        return header;
    }
}
