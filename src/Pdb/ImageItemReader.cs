/// <summary>
/// A managed procedure (S_GMANPROC, S_LMANPROC): the scope links (parent, end, next), the code
/// length and debug range, the method token, the code address, the flags, the return register and
/// the name. Its children run up to the end record, and its parent is the enclosing scope.
/// </summary>
public sealed class ImageItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_GMANPROC, OpCode.S_LMANPROC };

    private uint parent;
    private uint end;
    private uint next;
    private uint length;
    private uint debugStart;
    private uint debugEnd;
    private uint token;
    private uint offset;
    private ushort segment;
    private EntryFlags flags;
    private Category returnRegister;

    public NativeTextValue Name;

    public uint GetParent() => parent;

    public uint GetEnd() => end;

    public uint GetNext() => next;

    public uint GetLength() => length;

    public uint GetDebugStart() => debugStart;

    public uint GetDebugEnd() => debugEnd;

    public uint GetToken() => token;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public EntryFlags GetFlags() => flags;

    public Category GetReturnRegister() => returnRegister;

    public static ImageItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        ImageItemReader result = new ImageItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.parent = stream.ReadUInt32();
        result.end = stream.ReadUInt32();
        result.next = stream.ReadUInt32();
        result.length = stream.ReadUInt32();
        result.debugStart = stream.ReadUInt32();
        result.debugEnd = stream.ReadUInt32();
        result.token = stream.ReadUInt32();
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        result.flags = (EntryFlags)stream.ReadByte();
        result.returnRegister = (Category)stream.ReadUInt16();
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
