/// <summary>
/// The attributes of a class member (CV_fldattr_t): access in bits 0-1, method property in bits
/// 2-4, then pseudo, no-inherit, no-construct, compiler-generated and sealed flags.
/// </summary>
public readonly struct PackedHeader
{
    private readonly ushort value;

    public PackedHeader(ushort value)
    {
        this.value = value;
    }

    public ushort GetValue()
    {
        return value;
    }

    public MemberAccess GetAccess()
    {
        return (MemberAccess)(value & 3);
    }

    public ItemKind GetKind()
    {
        return (ItemKind)((value >> 2) & 7);
    }

    public bool IsCompilerGenerated()
    {
        return (value & 0x0100) != 0;
    }

    public static PackedHeader FromSource(IBinaryStream stream)
    {
        return new PackedHeader(stream.ReadUInt16());
    }
}
