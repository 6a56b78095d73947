using System.Collections.Generic;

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
        long count = ((long)length - (stream.Position - start)) / 4;
        List<WordPair> list = new List<WordPair>();
        for (long i = 0; i < count; i++)
        {
            list.Add(WordPair.Read(stream));
        }
        result.gaps = list.ToArray();
        return result;
    }
}
