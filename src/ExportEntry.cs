/*
 * One exported function of a PE image: its name (null until the name table names it), its RVA and
 * its ordinal.
 */
internal sealed class ExportEntry
{
    internal ExportEntry(string name, int address, short ordinal)
    {
        Name = name;
        Address = address;
        Ordinal = ordinal;
    }

    internal string Name { get; set; }

    internal readonly int Address;

    internal readonly short Ordinal;
}
