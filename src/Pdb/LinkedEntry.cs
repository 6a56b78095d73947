/// <summary>
/// A data symbol (S_LDATA32, S_GDATA32, S_LMANDATA, S_GMANDATA): type, offset, segment and name.
/// </summary>
public sealed class LinkedEntry : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_LDATA32, OpCode.S_GDATA32, OpCode.S_LMANDATA, OpCode.S_GMANDATA };

    private PrimitiveType header;

    private uint offset;

    private ushort segment;

    public NativeTextValue Metadata;

    public PrimitiveType GetHeader()
    {
        return header;
    }

    public uint Handle()
    {
        return offset;
    }

    public ushort Index()
    {
        return segment;
    }

    public static LinkedEntry Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        LinkedEntry result = new LinkedEntry();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.header = PrimitiveType.FromToken(stream);
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        result.Metadata = stream.ReadNativeText();
        return result;
    }
}
