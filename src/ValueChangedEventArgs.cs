using System;

/// <summary>
/// Raised on each refresh of a ShapeContainer with the seconds since the previous one.
/// </summary>
public delegate void TimingEventHandler(object sender, ValueChangedEventArgs e);

public sealed class ValueChangedEventArgs : EventArgs
{
    private readonly float elapsed;

    public ValueChangedEventArgs(float elapsed)
    {
        this.elapsed = elapsed;
    }

    public float GetElapsed() => elapsed;
}
