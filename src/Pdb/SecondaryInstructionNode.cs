/// <summary>
/// A static data member of a field list (LF_STMEMBER): attributes, type and name.
/// </summary>
public sealed class SecondaryInstructionNode : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_STMEMBER };

    private PackedHeader leftOperand;
    private PrimitiveType rightOperand;

    public NativeTextValue NameValue;

    public PackedHeader GetLeftOperand() => leftOperand;

    public PrimitiveType GetRightOperand() => rightOperand;

    public static SecondaryInstructionNode Create(IBinaryStream stream, RecordKind2 kind)
    {
        SecondaryInstructionNode member = new SecondaryInstructionNode();
        member.SetContent(kind);
        member.leftOperand = PackedHeader.FromSource(stream);
        member.rightOperand = PrimitiveType.FromToken(stream);
        member.NameValue = stream.ReadNativeText();
        return member;
    }
}
