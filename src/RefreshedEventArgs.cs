using System;

/// <summary>
/// Raised when a ShapeContainer has finished a refresh.
/// </summary>
public delegate void RefreshedEventHandler(object sender, RefreshedEventArgs e);

public sealed class RefreshedEventArgs : EventArgs
{
}
