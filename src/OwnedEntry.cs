/// <summary>
/// Wraps a linked entry and derives a key by resolving the entry's index and handle through the
/// reader held two owner levels up.
/// </summary>
public sealed class OwnedEntry : MemberView
{
    private readonly LinkedEntry mEntry;

    internal OwnedEntry(NodeTreeView tree, SecondaryInstructionNode node, LinkedEntry entry) : base(tree, node)
    {
        mEntry = entry;
    }

    public LinkedEntry GetOwner2() => mEntry;

    public uint GetOwnerLength() => GetOwner2().Handle();

    public ushort GetOwnerIndex() => GetOwner2().Index();

    /// <summary>
    /// The index and handle are passed to ResolveAddress with its flag set to false.
    /// </summary>
    public ulong ComputeKey()
    {
        DwarfReader reader = GetOwner().GetOwner().GetSession();
        return reader.ResolveAddress(GetOwnerIndex(), GetOwnerLength(), false);
    }
}
