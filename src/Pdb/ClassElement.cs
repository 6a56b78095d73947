/// <summary>
/// A union type in the type browser.
/// </summary>
public sealed class ClassElement : NodeTreeView
{
    private readonly CachedValue union;

    internal ClassElement(ElementCache owner, PrimitiveType type, CachedValue union, ElementFlags flags)
        : base(owner, type, union, flags, union.GetLength())
    {
        this.union = union;
    }

    public CachedValue GetUnion()
    {
        return union;
    }
}
