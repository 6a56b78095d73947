/// <summary>
/// A public symbol of the PDB: name and image address.
/// </summary>
public sealed class ColumnView
{
    private readonly ElementCache owner;
    private readonly PacketDescriptor symbol;

    internal ColumnView(ElementCache owner, PacketDescriptor symbol)
    {
        this.owner = owner;
        this.symbol = symbol;
    }

    public PacketDescriptor GetSymbol()
    {
        return symbol;
    }

    public string Name
    {
        get { return symbol.Context.GetText(); }
    }

    /// <summary>
    /// The public record holds the offset in GetTimeoutMs and the section in GetFlags.
    /// </summary>
    public ulong GetOffset()
    {
        return owner.GetSession().ResolveAddress(symbol.GetFlags(), symbol.GetTimeoutMs(), false);
    }

    public string FormatName(NameFormat format)
    {
        return NameFormatter.Format(Name, format);
    }
}
