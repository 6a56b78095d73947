/// <summary>
/// A user-defined type name (S_UDT, S_COBOLUDT): the type and its name.
/// </summary>
public sealed class ExportEntry2 : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_UDT, OpCode.S_COBOLUDT };

    private PrimitiveType header;

    public NativeTextValue Name;

    public PrimitiveType GetHeader()
    {
        return header;
    }

    public static ExportEntry2 Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        ExportEntry2 result = new ExportEntry2();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.header = PrimitiveType.FromToken(stream);
        result.Name = stream.ReadNativeText();
        return result;
    }
}
