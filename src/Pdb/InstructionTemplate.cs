/// <summary>
/// A local variable or parameter (S_LOCAL): type, flags and name; the def-range records after it
/// say where it lives.
/// </summary>
public sealed class InstructionTemplate : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_LOCAL };

    private PrimitiveType header;
    private PayloadKind flags;

    public NativeTextValue Name;

    public PrimitiveType GetHeader() => header;

    public PayloadKind GetFlags() => flags;

    public static InstructionTemplate Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        InstructionTemplate result = new InstructionTemplate();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.header = PrimitiveType.FromToken(stream);
        result.flags = (PayloadKind)stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
