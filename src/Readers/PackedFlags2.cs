/// <summary>
/// The 16-bit flags word of a DBI module record: bit 0 written, bit 1 edit-and-continue, bits 8–15
/// the type server index.
/// </summary>
public struct PackedFlags2
{
    public ushort Value;

    public static PackedFlags2 FromReader(IBinaryStream stream)
    {
        return new PackedFlags2 { Value = stream.ReadUInt16() };
    }
}
