/*
 * Loads a NotifyingStream through the subclass's CreateResult and, when the bag's enabled setting
 * is true, ties the stream's lifetime to a LoadTracker. Load substitutes an empty bag for null,
 * then LoadTracked starts the tracker before creating the stream. Disposing the stream closes the
 * tracker, and closing the tracker flushes the stream and writes a trace line. If CreateResult
 * throws, the started tracker is closed and the exception rethrown, which TryLoad turns into a
 * false return carrying the exception.
 */
using System;

public abstract class TrackedLoader
{
    protected abstract NotifyingStream CreateResult(PropertyBag bag);

    public abstract string GetTrackingName();

    public NotifyingStream Load()
    {
        return Load(null);
    }

    public NotifyingStream Load(PropertyBag bag)
    {
        if (bag == null)
        {
            bag = new PropertyBag();
        }
        return LoadTracked(bag);
    }

    protected virtual NotifyingStream LoadTracked(PropertyBag bag)
    {
        LoadState state = new LoadState();
        // The stored value is unboxed straight to bool, so a value of another type throws before
        // any tracker starts.
        bool tracking = (bool)bag.GetValue(SettingKey.GetEnabled());
        state.Tracker = null;
        if (tracking)
        {
            string name = ResolveTrackingName(bag);
            state.Tracker = new LoadTracker(this, name, bag);
            state.Tracker.Start();
        }
        try
        {
            state.Result = CreateResult(bag);
            if (tracking)
            {
                // Handlers are attached only after CreateResult succeeds, so a failed load leaves
                // nothing subscribed.
                state.Result.AddDisposed(new EventHandler(state.OnResultCompleted));
                state.Tracker.AddClosed(new EventHandler(state.OnTrackerClosed));
            }
        }
        catch
        {
            if (tracking)
            {
                state.Tracker.Close();
            }
            throw;
        }
        return state.Result;
    }

    protected virtual string ResolveTrackingName(PropertyBag bag)
    {
        return GetTrackingName();
    }

    public bool TryLoad(PropertyBag bag, out NotifyingStream stream)
    {
        Exception error;
        return TryLoad(bag, out stream, out error);
    }

    public bool TryLoad(PropertyBag bag, out NotifyingStream stream, out Exception error)
    {
        try
        {
            stream = Load(bag);
            error = null;
            return true;
        }
        catch (Exception ex)
        {
            stream = null;
            error = ex;
            return false;
        }
    }

    public virtual bool SupportsFormat(Guid formatId)
    {
        return false;
    }

    private sealed class LoadState
    {
        public LoadTracker Tracker;
        public NotifyingStream Result;

        internal void OnResultCompleted(object sender, EventArgs e)
        {
            Tracker.Close();
        }

        internal void OnTrackerClosed(object sender, EventArgs e)
        {
            Result.OnFlushing();
            TraceLog.Write(ResourceStringTable.GetString(105048167));
        }
    }
}
