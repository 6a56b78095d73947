/*
 * A source that reports an item count plus read-only lists of entries and attributes.
 */
using System.Collections.Generic;

public interface IItemSource
{
    int GetCount();
    IReadOnlyList<ScopeBase> GetEntries();
    IReadOnlyList<SequenceEntry> GetAttributes();
}
