/// <summary>
/// Every field falls on its natural alignment, so the struct is 20 bytes without padding.
/// </summary>
public struct MixedHeader
{
    public ushort Kind;

    public ushort Version;

    public uint Reserved1;

    public uint Reserved2;

    public uint Reserved3;

    public ushort Flags;

    public ushort Extra;
}
