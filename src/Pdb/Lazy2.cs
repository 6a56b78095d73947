using System;

/// <summary>
/// A value made by the factory on first read of Value (System.Lazy, thread-safe).
/// </summary>
public class Lazy2<T> : Lazy<T>
{
    public Lazy2(Func<T> factory)
        : base(factory)
    {
    }
}
