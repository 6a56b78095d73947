/// <summary>
/// A block scope (S_BLOCK32): parent and end links, code length, address and name. Its children
/// run up to the end record, and its parent is the enclosing scope.
/// </summary>
public sealed class RecordSnapshot : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_BLOCK32 };

    private uint parent;
    private uint end;
    private uint length;
    private uint offset;
    private ushort segment;

    public NativeTextValue Name;

    public uint GetParent() => parent;

    public uint GetEnd() => end;

    public uint GetLength() => length;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public static RecordSnapshot Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        RecordSnapshot result = new RecordSnapshot();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.parent = stream.ReadUInt32();
        result.end = stream.ReadUInt32();
        result.length = stream.ReadUInt32();
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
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
