/*
 * Argument checks for the HID item code. Each check returns the NullProvider it was given, so
 * several checks can be chained in one expression.
 */
using System;
using System.Collections.Generic;

internal static class Guards
{
    public static NullProvider RequireNotNull<T>(NullProvider provider, T value, string name)
    {
        if (value == null)
        {
            throw new ArgumentNullException(name);
        }
        return provider;
    }

    /// <summary>
    /// The data must not be null, and offset and count must describe a range inside it.
    /// </summary>
    public static NullProvider RequireRange<T>(NullProvider provider, IList<T> data, int offset, int count)
    {
        RequireNotNull(provider, data, "data");
        if (offset < 0 || offset > data.Count)
        {
            throw new ArgumentOutOfRangeException("offset");
        }
        if (count < 0 || count > data.Count - offset)
        {
            throw new ArgumentOutOfRangeException("count");
        }
        return provider;
    }
}
