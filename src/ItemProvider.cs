/*
 * Holds no state: every member reads BackendLoader.Backend at the moment of the call, so results
 * follow whichever backend is current.
 */
using System.Collections.Generic;

internal sealed class ItemProvider : ItemProvider2
{
    public override IEnumerable<TrackedLoader> GetItemsByFlags(ItemFlags flags)
    {
        MessageHub hub = BackendLoader.Backend;
        return hub.GetHandlers(flags);
    }

    public override IEnumerable<TrackedLoader> GetAllItems()
    {
        // Equivalent to GetItemsByFlags with ItemFlags.Default.
        return GetItemsByFlags(ItemFlags.Default);
    }

    public override string ToString()
    {
        return BackendLoader.Backend.DescribeSource();
    }

    public override bool IsAvailable()
    {
        return BackendLoader.Backend.SupportsReplay();
    }
}
