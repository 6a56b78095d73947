/// <summary>
/// One type in a bucket chain of the TPI hash: its type index, and the next type in the same
/// bucket.
/// </summary>
public sealed class TreeNode2
{
    private readonly PrimitiveType owner;
    private readonly TreeNode2 parent;

    public TreeNode2(PrimitiveType owner, TreeNode2 parent)
    {
        this.owner = owner;
        this.parent = parent;
    }

    public PrimitiveType GetOwner()
    {
        return owner;
    }

    public TreeNode2 GetParent()
    {
        return parent;
    }
}
