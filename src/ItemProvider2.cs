/// <summary>
/// Keeps one process-wide provider of tracked items, plus change notification that works at two
/// levels. A static constructor installs an ItemProvider as the shared instance, which GetInstance
/// returns. Subclasses supply the raw item list and availability, and the query methods narrow that
/// list step by step: items by flags, then by a predicate, then by component criteria, then the
/// first match. RaiseChanged notifies handlers attached to this instance and then handlers attached
/// to every instance, and both handler lists are updated without locks.
/// </summary>
[System.Runtime.InteropServices.Guid("80614F94-0742-4DE4-8AE9-DF9D55F870F2")]
[System.Runtime.InteropServices.ComVisible(true)]
public abstract class ItemProvider2
{
    public abstract System.Collections.Generic.IEnumerable<TrackedLoader> GetAllItems();

    public abstract bool IsAvailable();

    /// <summary>
    /// Handlers here run for a change on any provider instance, while the instance field below only
    /// hears its own instance.
    /// </summary>
    private static System.EventHandler<ChangedEventArgs> sharedChanged;

    private System.EventHandler<ChangedEventArgs> changed;

    private static ItemProvider2 instance;

    /// <summary>
    /// Runs before any static member is first used, so GetInstance never sees the field before this
    /// assignment has run.
    /// </summary>
    static ItemProvider2()
    {
        ItemProvider2.SetInstance(new ItemProvider());
    }

    /// <summary>
    /// Lock-free add: read the current delegate, combine, and swap it in only if no other thread
    /// changed the field meanwhile; otherwise retry with the newer value.
    /// </summary>
    public static void AddSharedHandler(System.EventHandler<ChangedEventArgs> eh)
    {
        System.EventHandler<ChangedEventArgs> originalHandler;
        System.EventHandler<ChangedEventArgs> comparand;
        originalHandler = ItemProvider2.sharedChanged;
        do
        {
            comparand = originalHandler;
            System.EventHandler<ChangedEventArgs> newHandler = (System.EventHandler<ChangedEventArgs>)System.Delegate.Combine(comparand, eh);
            originalHandler = System.Threading.Interlocked.CompareExchange(ref ItemProvider2.sharedChanged, newHandler, comparand);
        }
        while (originalHandler != comparand);
    }

    /// <summary>
    /// Same compare-and-swap retry as the add, with Delegate.Remove; removing a handler that was
    /// never added leaves the list as it was.
    /// </summary>
    public static void RemoveSharedHandler(System.EventHandler<ChangedEventArgs> eh)
    {
        System.EventHandler<ChangedEventArgs> originalHandler;
        System.EventHandler<ChangedEventArgs> comparand;
        originalHandler = ItemProvider2.sharedChanged;
        do
        {
            comparand = originalHandler;
            System.EventHandler<ChangedEventArgs> newHandler = (System.EventHandler<ChangedEventArgs>)System.Delegate.Remove(comparand, eh);
            originalHandler = System.Threading.Interlocked.CompareExchange(ref ItemProvider2.sharedChanged, newHandler, comparand);
        }
        while (originalHandler != comparand);
    }

    /// <summary>
    /// Per-instance version of the shared add, using the same retry loop on this instance's field.
    /// </summary>
    public void AddHandler(System.EventHandler<ChangedEventArgs> eh)
    {
        System.EventHandler<ChangedEventArgs> originalHandler;
        System.EventHandler<ChangedEventArgs> comparand;
        originalHandler = this.changed;
        do
        {
            comparand = originalHandler;
            System.EventHandler<ChangedEventArgs> newHandler = (System.EventHandler<ChangedEventArgs>)System.Delegate.Combine(comparand, eh);
            originalHandler = System.Threading.Interlocked.CompareExchange(ref this.changed, newHandler, comparand);
        }
        while (originalHandler != comparand);
    }

    /// <summary>
    /// Per-instance removal, using the same retry loop as the shared removal.
    /// </summary>
    public void RemoveHandler(System.EventHandler<ChangedEventArgs> eh)
    {
        System.EventHandler<ChangedEventArgs> originalHandler;
        System.EventHandler<ChangedEventArgs> comparand;
        originalHandler = this.changed;
        do
        {
            comparand = originalHandler;
            System.EventHandler<ChangedEventArgs> newHandler = (System.EventHandler<ChangedEventArgs>)System.Delegate.Remove(comparand, eh);
            originalHandler = System.Threading.Interlocked.CompareExchange(ref this.changed, newHandler, comparand);
        }
        while (originalHandler != comparand);
    }

    public virtual System.Collections.Generic.IEnumerable<TrackedLoader> GetItemsByFlags(ItemFlags includes)
    {
        // The flag test does not depend on the item, so the result is either every ComponentInfo
        // or nothing when ImportedLights is not set in includes; the query is lazy and re-reads
        // GetAllItems on each enumeration.
        return System.Linq.Enumerable.Where(this.GetAllItems(), p => p is ComponentInfo && (includes & ItemFlags.ImportedLights) != 0);
    }

    public System.Collections.Generic.IEnumerable<TrackedLoader> GetItemsByFlagsAndPredicate(ItemFlags includes, ItemPredicate predicate)
    {
        // The predicate goes to Guards.RequireNotNull when this method is called, before the lazy
        // query exists, not when the query is first enumerated.
        Guards.RequireNotNull(NullProvider.Create(), predicate, ResourceStringTable.GetString(105048969));
        return System.Linq.Enumerable.Where(this.GetItemsByFlags(includes), p=> predicate(p));
    }

    public System.Collections.Generic.IEnumerable<ComponentInfo> GetEntries()
    {
        // With the base filter every item is a ComponentInfo; an override of GetItemsByFlags that
        // yields other types would make Cast throw during enumeration.
        return System.Linq.Enumerable.Cast<ComponentInfo>(this.GetItemsByFlags(ItemFlags.ImportedLights));
    }

    public System.Collections.Generic.IEnumerable<ComponentInfo> GetEntriesByCriteria(int? layerId, int? effectId, int? brandId, string deviceType)
    {
        // The criteria are captured by the delegate and passed unchanged, nulls included, to
        // ComponentMatcher.Matches for each item.
        return System.Linq.Enumerable.Cast<ComponentInfo>(this.GetItemsByFlagsAndPredicate(ItemFlags.ImportedLights, delegate (TrackedLoader p)
        {
            return ComponentMatcher.Matches(p, layerId, effectId, brandId, deviceType);
        }));
    }

    public System.Collections.Generic.IEnumerable<TrackedLoader> GetItemsByPredicate(ItemPredicate predicate)
    {
        Guards.RequireNotNull(NullProvider.Create(), predicate, ResourceStringTable.GetString(105048969));
        return System.Linq.Enumerable.Where(this.GetAllItems(), p=> predicate(p));
    }

    public ComponentInfo FindFirstEntry(int? layerId, int? effectId, int? brandId, string deviceType)
    {
        // Returns null when no entry matches.
        return System.Linq.Enumerable.FirstOrDefault(this.GetEntriesByCriteria(layerId, effectId, brandId, deviceType));
    }

    public bool TryFindEntry(out ComponentInfo result, int? layerId, int? effectId, int? brandId, string deviceType)
    {
        // Assigns the out value and tests it in one expression, so result is null exactly when
        // false is returned.
        return (result = this.FindFirstEntry(layerId, effectId, brandId, deviceType)) != null;
    }

    /// <summary>
    /// Instance handlers fire before shared handlers, and each list gets its own event args object.
    /// </summary>
    public void RaiseChanged()
    {
        // Copying to a local means a handler removed by another thread between the null check and
        // the call cannot cause a null invocation.
        var propertyChanged = this.changed;
        if (propertyChanged != null)
            propertyChanged(this, new ChangedEventArgs());

        propertyChanged = ItemProvider2.sharedChanged;
        if (propertyChanged != null)
            propertyChanged(this, new ChangedEventArgs());
    }

    public static ItemProvider2 GetInstance()
    {
        return ItemProvider2.instance;
    }

    private static void SetInstance(ItemProvider2 value)
    {
        ItemProvider2.instance = value;
    }
}
