/// <summary>
/// A data member of a type in the type browser: the view it belongs to and its member record
/// (name, offset, type).
/// </summary>
public class SlotReference
{
    private readonly NodeTreeView owner;
    private readonly TraceRecord record;

    internal SlotReference(NodeTreeView owner, TraceRecord record)
    {
        this.owner = owner;
        this.record = record;
    }

    public NodeTreeView GetOwner()
    {
        return owner;
    }

    public TraceRecord GetRecord()
    {
        return record;
    }

    public string Name
    {
        get { return GetRecord().Name.GetText(); }
    }

    public ulong GetOffset()
    {
        return GetRecord().GetOffset();
    }

    /// <summary>
    /// The member's type, looked up in the owner's element cache.
    /// </summary>
    public ModuleExport GetSlot()
    {
        return GetOwner().GetOwner()[GetRecord().GetLocation()];
    }

    public override string ToString()
    {
        return Name;
    }
}
