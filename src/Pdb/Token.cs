/// <summary>
/// An export of the image (S_EXPORT): ordinal, flags and name.
/// </summary>
public sealed class Token : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_EXPORT };

    private ushort ordinal;
    private ushort flags;

    public NativeTextValue Name;

    public ushort GetOrdinal() => ordinal;

    public ushort GetFlags() => flags;

    public static Token Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        Token result = new Token();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.ordinal = stream.ReadUInt16();
        result.flags = stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
