/*
 * Holds components attached to a host, each paired with the time of its last tick, and advances
 * them by the elapsed seconds on every Tick. AddComponent checks and attaches a component before
 * storing it, RemoveComponent detaches it before dropping it, and Tick drops components once they
 * report they are finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class TimerCollection<T0> : IItemSource2<T0> where T0 : IItemSource2<T0>
{
    protected abstract T0 GetHost();

    private readonly IList<TimerEntry> _entries = new List<TimerEntry>();

    protected TimerCollection()
    {
    }

    protected IList<TimerEntry> GetEntries() => _entries;

    /// <summary>
    /// Returns a new list on each call, so changing that list does not affect the entries.
    /// </summary>
    public IList<ComponentBase<T0>> GetComponents() => GetEntries().Select(m => m.GetComponent()).Cast<ComponentBase<T0>>().ToList();

    public virtual void Tick()
    {
        var items = GetComponents();
        lock (items)
        {
            // Walks backward so that RemoveAt does not shift entries not yet visited.
            for (var idx = GetEntries().Count - 1; idx >= 0; idx--)
            {
                var entry = GetEntries()[idx];
                var now = DateTime.Now.Ticks;
                float gap;
                // A negative last tick marks an entry that has not been ticked yet, so its first
                // update gets a gap of 0.
                if (entry.GetLastTick() < 0)
                {
                    entry.SetLastTick(now);
                    gap = 0F;
                }
                else
                {
                    // DateTime ticks are 100 ns, so dividing by 1e7 gives seconds: 5,000,000 ticks
                    // give 0.5.
                    gap = (now - entry.GetLastTick()) / 1e7F;
                }

                entry.SetLastTick(now);
                entry.GetComponent().Update(gap);
                if (entry.GetComponent().IsFinished())
                {
                    GetEntries().RemoveAt(idx);
                }
            }
        }
    }

    public virtual void AddComponent(ComponentBase<T0> obj)
    {
        // A component already present, compared by reference, is ignored.
        if (GetEntries().Any(m => ReferenceEquals(m.GetComponent(), obj)))
        {
            return;
        }

        // Throws if the component refuses this host; otherwise it is attached and stored with -1
        // as its last tick.
        if (!obj.CanAttach(GetHost()))
        {
            throw new TrainerException($"{ResourceStringTable.GetString(105041308)}{obj.GetType()}{ResourceStringTable.GetString(105041362)}{GetHost().GetType()}{ResourceStringTable.GetString(105041155)}", null);
        }

        obj.Attach(GetHost());
        GetEntries().Add(new TimerEntry(obj, -1));
    }

    public virtual void RemoveComponent(ComponentBase<T0> obj)
    {
        // An object that is not present is ignored, and a present one is detached before it is
        // removed.
        if (GetEntries().FirstOrDefault(m => ReferenceEquals(m.GetComponent(), obj)) is { } ent)
        {
            obj.Detach(GetHost());
            GetEntries().Remove(ent);
        }
    }
}
