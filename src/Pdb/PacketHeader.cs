/// <summary>
/// A pointer or reference type (LF_POINTER): the type pointed to and the packed attributes
/// (CV_lfPointerAttr: kind in bits 0-4, mode in bits 5-7, volatile bit 9, const bit 10, unaligned
/// bit 11, size in bytes in bits 13-18).
/// </summary>
public sealed class PacketHeader : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_POINTER };

    private PrimitiveType handle;
    private uint attributes;

    public PrimitiveType GetHandle() => handle;

    public uint GetAttributes() => attributes;

    public Opcode GetKind() => (Opcode)(attributes & 0x1f);

    public State GetState() => (State)((attributes >> 5) & 7);

    public bool IsHidden() => (attributes & 0x200) != 0;

    public bool IsLocked() => (attributes & 0x400) != 0;

    public bool IsDeleted() => (attributes & 0x800) != 0;

    public byte GetLevel() => (byte)((attributes >> 13) & 0x3f);

    public static PacketHeader Create(IBinaryStream stream, RecordKind2 kind)
    {
        PacketHeader pointer = new PacketHeader();
        pointer.SetContent(kind);
        pointer.handle = PrimitiveType.FromToken(stream);
        pointer.attributes = stream.ReadUInt32();
        return pointer;
    }
}
