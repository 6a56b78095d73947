/// <summary>
/// Where the preceding local lives relative to a base register (S_DEFRANGE_REGISTER_REL): base
/// register, flags (bit 0 spilled member, bits 4-15 offset in the parent), offset from the base
/// register, the address range and its gaps.
/// </summary>
public sealed class SizeItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_DEFRANGE_REGISTER_REL };

    private Category register;
    private ushort flags;
    private int basePointerOffset;
    private PacketHeader2 range;
    private WordPair[] gaps;

    public Category GetRegister() => register;

    public ushort GetFlags() => flags;

    public int GetBasePointerOffset() => basePointerOffset;

    public PacketHeader2 GetRange() => range;

    public WordPair[] GetGaps() => gaps;

    public static SizeItemReader Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner, uint length)
    {
        long start = stream.Position;
        SizeItemReader result = new SizeItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.register = (Category)stream.ReadUInt16();
        result.flags = stream.ReadUInt16();
        result.basePointerOffset = stream.ReadInt32();
        result.range = PacketHeader2.Read(stream);
        result.gaps = WordPair.ReadUntil(stream, start + length);
        return result;
    }
}
