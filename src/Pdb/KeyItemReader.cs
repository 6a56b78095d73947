/// <summary>
/// A heap allocation call site (S_HEAPALLOCSITE): address, length of the call instruction and the
/// allocated type.
/// </summary>
public sealed class KeyItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_HEAPALLOCSITE };

    private uint offset;
    private ushort segment;
    private ushort instructionLength;
    private PrimitiveType header;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public ushort GetInstructionLength() => instructionLength;

    public PrimitiveType GetHeader() => header;

    public static KeyItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        KeyItemReader result = new KeyItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        result.instructionLength = stream.ReadUInt16();
        result.header = PrimitiveType.FromToken(stream);
        return result;
    }
}
