/// <summary>
/// Where the preceding local lives in a register (S_DEFRANGE_REGISTER): register, attributes, the
/// address range and the gaps inside it, as many 4-byte gaps as fill the rest of the record.
/// </summary>
public sealed class LocalizedItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_DEFRANGE_REGISTER };

    private Category register;
    private ushort attributes;
    private PacketHeader2 range;
    private WordPair[] gaps;

    public Category GetRegister() => register;

    public ushort GetAttributes() => attributes;

    public PacketHeader2 GetRange() => range;

    public WordPair[] GetGaps() => gaps;

    public static LocalizedItemReader Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner, uint length)
    {
        long start = stream.Position;
        LocalizedItemReader result = new LocalizedItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.register = (Category)stream.ReadUInt16();
        result.attributes = stream.ReadUInt16();
        result.range = PacketHeader2.Read(stream);
        result.gaps = WordPair.ReadUntil(stream, start + length);
        return result;
    }
}
