/// <summary>
/// A function type (LF_PROCEDURE): return type, calling convention, function attributes,
/// parameter count and argument list.
/// </summary>
public sealed class ParameterNode : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_PROCEDURE };

    private PrimitiveType returnType;
    private byte callingConvention;
    private byte attributes;
    private ushort parameterCount;
    private PrimitiveType argumentList;

    public PrimitiveType GetReturnType() => returnType;

    public byte GetCallingConvention() => callingConvention;

    public byte GetAttributes() => attributes;

    public ushort GetParameterCount() => parameterCount;

    public PrimitiveType GetArgumentList() => argumentList;

    public static ParameterNode Create(IBinaryStream stream, RecordKind2 kind)
    {
        ParameterNode procedure = new ParameterNode();
        procedure.SetContent(kind);
        procedure.returnType = PrimitiveType.FromToken(stream);
        procedure.callingConvention = stream.ReadByte();
        procedure.attributes = stream.ReadByte();
        procedure.parameterCount = stream.ReadUInt16();
        procedure.argumentList = PrimitiveType.FromToken(stream);
        return procedure;
    }
}
