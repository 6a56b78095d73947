/// <summary>
/// A global data symbol of the PDB: name, type and image address.
/// </summary>
public sealed class EntryView
{
    private readonly ElementCache owner;
    private readonly LinkedEntry entry;

    internal EntryView(ElementCache owner, LinkedEntry entry)
    {
        this.owner = owner;
        this.entry = entry;
    }

    public LinkedEntry GetEntry()
    {
        return entry;
    }

    public string Name
    {
        get { return entry.Metadata.GetText(); }
    }

    public ModuleExport GetSlot()
    {
        return owner[entry.GetHeader()];
    }

    public ulong GetOffset()
    {
        return owner.GetSession().ResolveAddress(entry.Index(), entry.Handle(), false);
    }

    public string FormatName(NameFormat format)
    {
        return NameFormatter.Format(Name, format);
    }
}
