/// <summary>
/// A bit-field data member: the member, and the bit field record its type points at (position and
/// width in bits).
/// </summary>
public sealed class OperandDescriptor : SlotReference
{
    private readonly ChannelInfo bits;

    internal OperandDescriptor(NodeTreeView owner, TraceRecord record, ChannelInfo bits)
        : base(owner, record)
    {
        this.bits = bits;
    }

    public ChannelInfo GetBits()
    {
        return bits;
    }

    public byte GetBitCount()
    {
        return bits.GetMajor();
    }

    public byte GetBitPosition()
    {
        return bits.GetMinor();
    }
}
