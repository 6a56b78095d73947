/*
 * The disposing half of DisposableEventSource: the first Dispose tells the added handlers, then
 * marks the source disposed; later calls do nothing.
 */
using System;

public partial class DisposableEventSource
{
    protected virtual void Dispose(bool disposing)
    {
        if (IsDisposed())
            return;
        OnDisposing();
        if (disposing)
        {
            handlers?.Invoke(this, EventArgs.Empty);
            handlers = null;
        }
        SetDisposed(true);
        OnDisposed();
    }
}
