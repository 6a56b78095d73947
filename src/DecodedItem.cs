/// <summary>
/// Member view over a SecondaryInstructionNode that also keeps an EncodedInstruction. GetLength
/// returns that descriptor's address and GetFlags its size. ToString joins resource-table text with
/// the kind, slot name and name.
/// </summary>
public sealed class DecodedItem : MemberView
{
    private readonly EncodedInstruction descriptor;

    internal DecodedItem(NodeTreeView view, SecondaryInstructionNode node, EncodedInstruction descriptor) : base(view, node)
    {
        this.descriptor = descriptor;
    }

    public EncodedInstruction GetDescriptor2()
    {
        return descriptor;
    }

    public uint GetLength()
    {
        return GetDescriptor2().GetAddress();
    }

    public ushort GetFlags()
    {
        return GetDescriptor2().GetSize();
    }

    public override string ToString()
    {
        return $"{ResourceStringTable.GetString(105045972)}{GetKind()}{ResourceStringTable.GetString(104906835)}{GetSlot().Name}{ResourceStringTable.GetString(105041300)}{Name}";
    }
}
