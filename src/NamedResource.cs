/*
 * One named lock, opened through ResourceLookup.OpenEntry. On Windows it is a named semaphore of one
 * slot, so it is shared by every process of the session; elsewhere it is a slot shared inside this
 * process only. The lock is not tied to a thread: a stream may be disposed on another thread than
 * the one that opened it. Disposing releases the slot if this instance holds it.
 */
using System;
using System.Threading;

internal sealed class NamedResource : IDisposable
{
    private readonly Semaphore shared;

    private readonly SemaphoreSlim local;

    private readonly object sync = new object();

    private bool held;

    internal NamedResource(Semaphore shared)
    {
        this.shared = shared;
    }

    internal NamedResource(SemaphoreSlim local)
    {
        this.local = local;
    }

    /// <summary>
    /// Waits up to the given milliseconds for the slot; true when this instance holds it.
    /// </summary>
    public bool TryAcquire(int millisecondsTimeout)
    {
        lock (sync)
        {
            if (!held)
            {
                held = shared != null ? shared.WaitOne(millisecondsTimeout) : local.Wait(millisecondsTimeout);
            }
            return held;
        }
    }

    public void Release()
    {
        lock (sync)
        {
            if (!held)
            {
                return;
            }
            held = false;
            if (shared != null)
            {
                shared.Release();
            }
            else
            {
                local.Release();
            }
        }
    }

    public void Dispose()
    {
        Release();
        if (shared != null)
        {
            shared.Dispose();
        }
    }
}
