using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Adds mutual exclusion only around Take and Offer. Both calls take the same private lock, so two
/// threads never run the base implementations of these two methods at the same time; other
/// inherited members are not wrapped here.
/// </summary>
public sealed class SynchronizedItemStore<T> : ItemStore<T>
{
    /// <summary>
    /// The lock object is private, so code outside this instance cannot lock on it and stall Take
    /// or Offer.
    /// </summary>
    private readonly object syncRoot = new object();

    public SynchronizedItemStore(int capacity) : base(capacity)
    {
    }

    public override T Take()
    {
        lock (syncRoot)
        {
            return base.Take();
        }
    }

    public override bool Offer(T item)
    {
        lock (syncRoot)
        {
            return base.Offer(item);
        }
    }
}
