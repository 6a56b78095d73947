/*
 * Holds a multicast EventHandler and a disposed flag; adding a handler throws
 * ObjectDisposedException once the flag is set. Dispose forwards to Dispose(bool) and suppresses
 * finalization, and OnDisposing and OnDisposed are empty hooks.
 */
using System;

public partial class DisposableEventSource : IDisposable {
    private EventHandler handlers;
    private bool isDisposed;


    public bool IsDisposed() {
        return isDisposed;
    }


    private void SetDisposed(bool value) {
        isDisposed = value;
    }


    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }


    public void AddHandler(EventHandler handler) {
        ThrowIfDisposed();
        handlers += handler;
    }


    /// <summary>
    /// Removal is allowed after disposal, and removing a handler that is not present leaves the
    /// list unchanged.
    /// </summary>
    public void RemoveHandler(EventHandler handler) {
        handlers -= handler;
    }


    protected void ThrowIfDisposed() {
        if (IsDisposed())
            throw new ObjectDisposedException(GetType().Name);
    }


    protected virtual void OnDisposing() {
    }


    protected virtual void OnDisposed() {
    }
}
