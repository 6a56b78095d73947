/*
 * One PE base relocation block: the file offset of the page it covers and its entries.
 */
using System.Collections.Generic;

internal sealed class SectionTable2
{
    internal SectionTable2(int pageOffset, List<RelocationEntry> entries)
    {
        PageOffset = pageOffset;
        Entries = entries;
    }

    internal readonly int PageOffset;

    internal readonly List<RelocationEntry> Entries;
}
