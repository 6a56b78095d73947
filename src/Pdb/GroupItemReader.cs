/// <summary>
/// An image section (S_SECTION): section number, alignment, RVA, size, characteristics and name.
/// </summary>
public sealed class GroupItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_SECTION };

    private ushort section;
    private byte alignment;
    private uint rva;
    private uint size;
    private EntryKind2 characteristics;

    public NativeTextValue Name;

    public ushort GetSection() => section;

    public byte GetAlignment() => alignment;

    public uint GetRva() => rva;

    public uint GetSize() => size;

    public EntryKind2 GetCharacteristics() => characteristics;

    public static GroupItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        GroupItemReader result = new GroupItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.section = stream.ReadUInt16();
        result.alignment = stream.ReadByte();
        // One reserved byte.
        stream.ReadByte();
        result.rva = stream.ReadUInt32();
        result.size = stream.ReadUInt32();
        result.characteristics = (EntryKind2)stream.ReadUInt32();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
