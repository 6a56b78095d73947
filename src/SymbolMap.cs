/*
 * Symbol names and their addresses. AddSymbol keeps the first address given a name; the reverse
 * lookup gives each address the first name added for it.
 */
using System;
using System.Collections.Generic;

internal sealed class SymbolMap : Dictionary<string, long>
{
    private readonly Dictionary<long, string> reverse = new Dictionary<long, string>();

    public SymbolMap() : base(StringComparer.Ordinal)
    {
    }

    public void AddSymbol(string name, long address)
    {
        if (TryAdd(name, address))
            reverse.TryAdd(address, name);
    }

    public IReadOnlyDictionary<long, string> GetReverseLookup()
    {
        return reverse;
    }
}
