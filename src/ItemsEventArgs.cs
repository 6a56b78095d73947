using System;
using System.Collections.Generic;

/// <summary>
/// Raised after a ShapeContainer has sent the colours of a refresh to the device.
/// </summary>
public delegate void ItemsCommittedEventHandler(object sender, ItemsEventArgs e);

public sealed class ItemsEventArgs : EventArgs
{
    private readonly IEnumerable<ItemState> states;

    public ItemsEventArgs(IEnumerable<ItemState> states)
    {
        this.states = states;
    }

    public IEnumerable<ItemState> GetStates() => states;
}
