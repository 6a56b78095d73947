/// <summary>
/// Where the preceding local lives relative to the frame pointer (S_DEFRANGE_FRAMEPOINTER_REL):
/// offset, the address range and its gaps.
/// </summary>
public sealed class OffsetItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_DEFRANGE_FRAMEPOINTER_REL };

    private int framePointerOffset;
    private PacketHeader2 range;
    private WordPair[] gaps;

    public int GetFramePointerOffset() => framePointerOffset;

    public PacketHeader2 GetRange() => range;

    public WordPair[] GetGaps() => gaps;

    public static OffsetItemReader Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner, uint length)
    {
        long start = stream.Position;
        OffsetItemReader result = new OffsetItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.framePointerOffset = stream.ReadInt32();
        result.range = PacketHeader2.Read(stream);
        result.gaps = WordPair.ReadUntil(stream, start + length);
        return result;
    }
}
