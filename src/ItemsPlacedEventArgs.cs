using System;
using System.Collections.Generic;

/// <summary>
/// Raised before a ShapeContainer sends the colours of a refresh to the device.
/// </summary>
public delegate void ItemsPlacedEventHandler(object sender, ItemsPlacedEventArgs e);

public sealed class ItemsPlacedEventArgs : EventArgs
{
    private readonly ICollection<ItemState> states;

    public ItemsPlacedEventArgs(ICollection<ItemState> states)
    {
        this.states = states;
    }

    public ICollection<ItemState> GetStates() => states;
}
