/*
 * Gives one TrackedLoader's stream exclusive use of its device. Start takes the named lock of the
 * stream's name from the backend's ResourceLookup, waiting up to the bag's timeout, and fails with a
 * load exception when another stream keeps it. Close gives the lock back and then tells the Closed
 * handlers, once.
 */
using System;

internal sealed class LoadTracker
{
    private readonly TrackedLoader loader;

    private readonly string name;

    private readonly PropertyBag bag;

    private readonly object sync = new object();

    private NamedResource resource;

    private EventHandler closed;

    private bool isClosed;

    public LoadTracker(TrackedLoader loader, string name, PropertyBag bag)
    {
        this.loader = loader;
        this.name = name;
        this.bag = bag;
    }

    public void Start()
    {
        int timeout = (int)bag.GetValue(SettingKey.GetTimeout());
        NamedResource entry = BackendLoader.Backend.GetScheduler().OpenEntry(name);
        if (!entry.TryAcquire(timeout))
        {
            entry.Dispose();
            throw LoadExceptionFactory.CreateLoadException(loader, "The device is in exclusive use by another stream.");
        }
        lock (sync)
        {
            resource = entry;
        }
    }

    public void AddClosed(EventHandler handler)
    {
        lock (sync)
        {
            closed += handler;
        }
    }

    public void Close()
    {
        EventHandler handler;
        lock (sync)
        {
            if (isClosed)
            {
                return;
            }
            isClosed = true;
            if (resource != null)
            {
                resource.Dispose();
                resource = null;
            }
            handler = closed;
        }
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
}
