/*
 * Reads whether a named lock (see NamedResource) has an owner, through ResourceLookup.OpenReader.
 */
using System;

internal sealed class Reader : IDisposable
{
    private readonly NamedResource resource;

    internal Reader(NamedResource resource)
    {
        this.resource = resource;
    }

    /// <summary>
    /// True when someone holds the lock. The probe takes a free slot for a moment and gives it back
    /// at once, so reading never keeps the lock.
    /// </summary>
    public bool Read()
    {
        if (resource.TryAcquire(0))
        {
            resource.Release();
            return false;
        }
        return true;
    }

    public void Dispose()
    {
        resource.Dispose();
    }
}
