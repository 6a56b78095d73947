/// <summary>
/// The preceding local lives relative to the frame pointer in its whole scope
/// (S_DEFRANGE_FRAMEPOINTER_REL_FULL_SCOPE): the offset.
/// </summary>
public sealed class OpcodeInstruction : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_DEFRANGE_FRAMEPOINTER_REL_FULL_SCOPE };

    private int framePointerOffset;

    public int GetFramePointerOffset() => framePointerOffset;

    public static OpcodeInstruction Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        OpcodeInstruction result = new OpcodeInstruction();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.framePointerOffset = stream.ReadInt32();
        return result;
    }
}
