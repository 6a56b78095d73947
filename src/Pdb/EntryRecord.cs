/// <summary>
/// An indirect call site (S_CALLSITEINFO): address and the type of the function called.
/// </summary>
public sealed class EntryRecord : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_CALLSITEINFO };

    private uint offset;
    private ushort segment;
    private PrimitiveType header;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public PrimitiveType GetHeader() => header;

    public static EntryRecord Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        EntryRecord result = new EntryRecord();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        // Two reserved bytes come before the type.
        stream.ReadUInt16();
        result.header = PrimitiveType.FromToken(stream);
        return result;
    }
}
