/// <summary>
/// A member function type (LF_MFUNCTION): return type, class type, type of this, calling
/// convention, function attributes, parameter count, argument list and this adjustment.
/// </summary>
public sealed class EncodedInstruction2 : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_MFUNCTION };

    private PrimitiveType returnType;
    private PrimitiveType classType;
    private PrimitiveType thisType;
    private byte callingConvention;
    private byte attributes;
    private ushort parameterCount;
    private PrimitiveType argumentList;
    private int thisAdjustment;

    public PrimitiveType GetReturnType() => returnType;

    public PrimitiveType GetClassType() => classType;

    public PrimitiveType GetThisType() => thisType;

    public byte GetCallingConvention() => callingConvention;

    public byte GetAttributes() => attributes;

    public ushort GetParameterCount() => parameterCount;

    public PrimitiveType GetArgumentList() => argumentList;

    public int GetThisAdjustment() => thisAdjustment;

    public static EncodedInstruction2 Create(IBinaryStream stream, RecordKind2 kind)
    {
        EncodedInstruction2 function = new EncodedInstruction2();
        function.SetContent(kind);
        function.returnType = PrimitiveType.FromToken(stream);
        function.classType = PrimitiveType.FromToken(stream);
        function.thisType = PrimitiveType.FromToken(stream);
        function.callingConvention = stream.ReadByte();
        function.attributes = stream.ReadByte();
        function.parameterCount = stream.ReadUInt16();
        function.argumentList = PrimitiveType.FromToken(stream);
        function.thisAdjustment = stream.ReadInt32();
        return function;
    }
}
