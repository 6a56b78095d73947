/*
 * One imported function of a PE image: its module, its name (null for an import by ordinal), the
 * file offset of its import address slot and its ordinal or hint.
 */
internal sealed class ImportEntry2
{
    internal ImportEntry2(string module, string name, int address, short ordinal)
    {
        Module = module;
        Name = name;
        Address = address;
        Ordinal = ordinal;
    }

    internal readonly string Module;

    internal readonly string Name;

    internal readonly int Address;

    internal readonly short Ordinal;
}
