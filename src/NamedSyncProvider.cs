/*
 * The ResourceLookup that MessageHub starts by default. A name (a device path) is hashed into a
 * kernel object name, because paths hold characters that such names may not; names differing only
 * in case share one lock, as Windows device paths do. On Windows the locks are named semaphores of
 * the session; elsewhere, where named semaphores are not supported, they live in a table of this
 * process that Initialize creates.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

internal sealed class NamedSyncProvider : ResourceLookup
{
    private Dictionary<string, SemaphoreSlim> localLocks;

    internal override void Initialize()
    {
        localLocks = new Dictionary<string, SemaphoreSlim>(StringComparer.Ordinal);
    }

    public override NamedResource OpenEntry(string name)
    {
        string key = GetKey(name);
        if (OperatingSystem.IsWindows())
        {
            return new NamedResource(new Semaphore(1, 1, @"Local\" + key));
        }
        lock (localLocks)
        {
            SemaphoreSlim slot;
            if (!localLocks.TryGetValue(key, out slot))
            {
                slot = new SemaphoreSlim(1, 1);
                localLocks.Add(key, slot);
            }
            return new NamedResource(slot);
        }
    }

    public override Reader OpenReader(string name)
    {
        return new Reader(OpenEntry(name));
    }

    private static string GetKey(string name)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes((name ?? string.Empty).ToUpperInvariant()));
        return "HidLock_" + Convert.ToHexString(hash);
    }
}
