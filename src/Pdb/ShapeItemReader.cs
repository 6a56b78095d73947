/// <summary>
/// An inlined call site (S_INLINESITE): parent and end links, the inlinee's id and the binary
/// annotations that fill the rest of the record. Its children run up to the end record, and its
/// parent is the enclosing scope.
/// </summary>
public sealed class ShapeItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_INLINESITE };

    private uint parent;
    private uint end;
    private PrimitiveType inlinee;
    private byte[] annotations;

    public uint GetParent() => parent;

    public uint GetEnd() => end;

    public PrimitiveType GetInlinee() => inlinee;

    public byte[] GetAnnotations() => annotations;

    public static ShapeItemReader Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner, uint length)
    {
        long start = stream.Position;
        ShapeItemReader result = new ShapeItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.parent = stream.ReadUInt32();
        result.end = stream.ReadUInt32();
        result.inlinee = PrimitiveType.FromToken(stream);
        long remaining = length - (stream.Position - start);
        result.annotations = stream.ReadBytes(remaining > 0 ? (int)remaining : 0);
        return result;
    }

    protected override long GetSpanEnd()
    {
        return GetEnd();
    }

    protected override long GetSpanLength()
    {
        return GetParent();
    }
}
