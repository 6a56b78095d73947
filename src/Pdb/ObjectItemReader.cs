/// <summary>
/// A trampoline (S_TRAMPOLINE): kind, thunk size, thunk and target offsets, thunk and target
/// sections.
/// </summary>
public sealed class ObjectItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_TRAMPOLINE };

    private ushort kind;
    private ushort thunkSize;
    private uint thunkOffset;
    private uint targetOffset;
    private ushort thunkSection;
    private ushort targetSection;

    public ushort GetKind() => kind;

    public ushort GetThunkSize() => thunkSize;

    public uint GetThunkOffset() => thunkOffset;

    public uint GetTargetOffset() => targetOffset;

    public ushort GetThunkSection() => thunkSection;

    public ushort GetTargetSection() => targetSection;

    public static ObjectItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        ObjectItemReader result = new ObjectItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.kind = stream.ReadUInt16();
        result.thunkSize = stream.ReadUInt16();
        result.thunkOffset = stream.ReadUInt32();
        result.targetOffset = stream.ReadUInt32();
        result.thunkSection = stream.ReadUInt16();
        result.targetSection = stream.ReadUInt16();
        return result;
    }
}
