/// <summary>
/// A type as the type browser shows it: the element cache that made it, its type index, the
/// modifiers it was reached through, its size in bytes (GetAddress) and its name.
/// </summary>
public abstract class ModuleExport
{
    private readonly ElementCache owner;
    private readonly PrimitiveType type;
    private readonly ElementFlags flags;
    private readonly ulong size;
    private readonly string name;

    protected ModuleExport(ElementCache owner, PrimitiveType type, ElementFlags flags, ulong size, string name)
    {
        this.owner = owner;
        this.type = type;
        this.flags = flags;
        this.size = size;
        this.name = name;
    }

    public ElementCache GetOwner()
    {
        return owner;
    }

    public PrimitiveType GetTypeIndex()
    {
        return type;
    }

    public ElementFlags GetFlags()
    {
        return flags;
    }

    /// <summary>
    /// The size of the type in bytes.
    /// </summary>
    public ulong GetAddress()
    {
        return size;
    }

    public virtual string Name
    {
        get { return name; }
    }

    public override string ToString()
    {
        return Name;
    }
}
