/// <summary>
/// A pointer or reference to another type (handle): its size, and whether it is an lvalue or an
/// rvalue reference. The name is the target's name with the pointer or reference mark.
/// </summary>
public abstract class EntryModelBase : ModuleExport
{
    private readonly PrimitiveType handle;
    private readonly bool isReference;
    private readonly bool isRValueReference;

    protected EntryModelBase(ElementCache owner, PrimitiveType type, ElementFlags flags, PrimitiveType handle, ulong size, bool isReference, bool isRValueReference)
        : base(owner, type, flags, size, null)
    {
        this.handle = handle;
        this.isReference = isReference;
        this.isRValueReference = isRValueReference;
    }

    public ModuleExport GetTarget()
    {
        return GetOwner()[handle];
    }

    public bool IsReference()
    {
        return isReference;
    }

    public bool IsRValueReference()
    {
        return isRValueReference;
    }

    public override string Name
    {
        get
        {
            string target = GetTarget()?.Name ?? handle.ToString();
            return target + (isRValueReference ? "&&" : isReference ? "&" : "*");
        }
    }
}
