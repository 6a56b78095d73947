/// <summary>
/// The address range a CodeView def-range record covers (LocalVariableAddrRange): start offset,
/// section and length.
/// </summary>
public struct PacketHeader2
{
    private uint offset;
    private ushort section;
    private ushort length;

    public readonly uint GetOffset() => offset;

    public readonly ushort GetSection() => section;

    public readonly ushort GetLength() => length;

    public static PacketHeader2 Read(IBinaryStream stream)
    {
        PacketHeader2 range = default;
        range.offset = stream.ReadUInt32();
        range.section = stream.ReadUInt16();
        range.length = stream.ReadUInt16();
        return range;
    }
}
