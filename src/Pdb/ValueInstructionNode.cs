/// <summary>
/// A direct base class in a field list (LF_BCLASS): attributes, base type and its offset in the
/// object.
/// </summary>
public sealed class ValueInstructionNode : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_BCLASS };

    private PackedHeader leftOperand;
    private PrimitiveType rightOperand;
    private ulong immediate;

    public PackedHeader GetLeftOperand() => leftOperand;

    public PrimitiveType GetRightOperand() => rightOperand;

    public ulong GetImmediate() => immediate;

    public static ValueInstructionNode Create(IBinaryStream stream, RecordKind2 kind)
    {
        ValueInstructionNode baseClass = new ValueInstructionNode();
        baseClass.SetContent(kind);
        baseClass.leftOperand = PackedHeader.FromSource(stream);
        baseClass.rightOperand = PrimitiveType.FromToken(stream);
        baseClass.immediate = stream.ReadNumeric();
        return baseClass;
    }
}
