/// <summary>
/// A managed local in a slot (S_MANSLOT): slot index, type, the address the slot is live from,
/// the local's flags and its name.
/// </summary>
public sealed class RecordEntry : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_MANSLOT };

    private uint slot;
    private PrimitiveType header;
    private uint offset;
    private ushort segment;
    private PayloadKind flags;

    public NativeTextValue Name;

    public uint GetSlot() => slot;

    public PrimitiveType GetHeader() => header;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public PayloadKind GetFlags() => flags;

    public static RecordEntry Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        RecordEntry result = new RecordEntry();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.slot = stream.ReadUInt32();
        result.header = PrimitiveType.FromToken(stream);
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        result.flags = (PayloadKind)stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
