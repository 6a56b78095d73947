/// <summary>
/// A constant symbol (S_CONSTANT, S_MANCONSTANT): its type, its value as a numeric leaf and its
/// name.
/// </summary>
public sealed class ArrayItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_CONSTANT, OpCode.S_MANCONSTANT };

    private PrimitiveType header;

    private object value;

    public NativeTextValue Name;

    public PrimitiveType GetHeader()
    {
        return header;
    }

    public object Value
    {
        get { return value; }
    }

    public static ArrayItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        ArrayItemReader result = new ArrayItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.header = PrimitiveType.FromToken(stream);
        result.value = stream.ReadVariant();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
