/*
 * Base of the streams a TrackedLoader opens. It remembers the loader it came from (GetContext),
 * tells subscribers once when it is disposed (AddDisposed), and flushes itself when the loader's
 * exclusive-access tracker closes (OnFlushing).
 */
using System;
using System.IO;

public abstract class NotifyingStream : Stream
{
    private TrackedLoader context;

    private EventHandler disposed;

    private bool disposedRaised;

    public TrackedLoader GetContext()
    {
        return context;
    }

    /// <summary>
    /// A derived stream names the loader it belongs to while it is being built.
    /// </summary>
    protected void SetContext(TrackedLoader value)
    {
        context = value;
    }

    public void AddDisposed(EventHandler handler)
    {
        disposed += handler;
    }

    public virtual void OnFlushing()
    {
        Flush();
    }

    protected override void Dispose(bool disposing)
    {
        try
        {
            base.Dispose(disposing);
        }
        finally
        {
            if (disposing && !disposedRaised)
            {
                disposedRaised = true;
                EventHandler handler = disposed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
    }
}
