/*
 * Names found for native addresses while types are resolved, shared by all lookups; TypeResolver
 * empties it together with its own caches.
 */
using System.Collections.Concurrent;

public static class SymbolCache2
{
	public static readonly ConcurrentDictionary<ulong, string> Entries = new ConcurrentDictionary<ulong, string>();
}
