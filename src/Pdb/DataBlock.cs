/// <summary>
/// A thunk (S_THUNK32): parent, end and next links, address, length, thunk kind, name and the
/// kind-specific variant bytes that fill the rest of the record. Its children run up to the end
/// record, and its parent is the enclosing scope.
/// </summary>
public sealed class DataBlock : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_THUNK32 };

    private uint parent;
    private uint end;
    private uint next;
    private uint offset;
    private ushort segment;
    private ushort length;
    private byte ordinal;
    private byte[] variant;

    public NativeTextValue Name;

    public uint GetParent() => parent;

    public uint GetEnd() => end;

    public uint GetNext() => next;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public ushort GetLength() => length;

    public byte GetOrdinal() => ordinal;

    public byte[] GetVariant() => variant;

    public static DataBlock Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner, uint size)
    {
        long start = stream.Position;
        DataBlock result = new DataBlock();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.parent = stream.ReadUInt32();
        result.end = stream.ReadUInt32();
        result.next = stream.ReadUInt32();
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        result.length = stream.ReadUInt16();
        result.ordinal = stream.ReadByte();
        result.Name = stream.ReadNativeText();
        long remaining = size - (stream.Position - start);
        result.variant = stream.ReadBytes(remaining > 0 ? (int)remaining : 0);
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
