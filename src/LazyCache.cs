/*
 * Keeps values by key in a concurrent dictionary and builds a missing value with the factory on
 * the first indexer read. ClearCache, ReleaseItems and Dispose all empty the cache. When TValue
 * itself is disposable, they also dispose every held value, and the instance stays usable
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

public sealed class LazyCache<TKey, TValue> : CacheBase<TValue>, ICacheControl, IEnumerable, IDisposable, IEnumerable<TValue>
{
	private readonly Func<TKey, TValue> factory;

	private ConcurrentDictionary<TKey, TValue> items = new ConcurrentDictionary<TKey, TValue>();

	public LazyCache(Func<TKey, TValue> factory)
	{
		this.factory = factory;
	}

	public void ClearCache()
	{
		// This checks the declared TValue, so when TValue is object, disposable values are cleared
		// without being disposed.
		if (typeof(IDisposable).IsAssignableFrom(typeof(TValue)))
		{
			ConcurrentDictionary<TKey, TValue> oldItems = items;
			// Swapping the dictionary first means readers reach a fresh one rather than values
			// that are being disposed.
			items = new ConcurrentDictionary<TKey, TValue>();
			using (IEnumerator<TValue> enumerator = oldItems.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IDisposable disposable = enumerator.Current as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				return;
			}
		}
		items.Clear();
	}

	public IEnumerable<TValue> GetValues()
	{
		return items.Values;
	}

	public int GetCount()
	{
		return items.Count;
	}

	public TValue this[TKey key]
	{
		get
		{
			TValue value;
			// A hit skips the lock. A miss locks and checks again, so concurrent indexer reads run
			// the factory once per key. If the factory throws, nothing is cached and the exception
			// propagates.
			if (!items.TryGetValue(key, out value))
			{
				lock (items)
				{
					if (!items.TryGetValue(key, out value))
					{
						value = factory(key);
						items.TryAdd(key, value);
					}
				}
			}
			return value;
		}
		set
		{
			items[key] = value;
		}
	}

	public bool TryGetValue(TKey key, out TValue value)
	{
		return items.TryGetValue(key, out value);
	}

	public bool TryGetItem(TKey key, out TValue value)
	{
		// Unlike TryGetValue, this runs the factory on a miss and turns any exception it throws
		// into false with a default value.
		try
		{
			value = this[key];
			return true;
		}
		catch (Exception)
		{
			value = default(TValue);
			return false;
		}
	}

	public bool TryRemove(TKey key, out TValue value)
	{
		return items.TryRemove(key, out value);
	}

	public IEnumerator<TValue> GetEnumerator()
	{
		return GetValues().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetValues().GetEnumerator();
	}

	public void ReleaseItems()
	{
		ClearCache();
	}

	public void Dispose()
	{
		ReleaseItems();
	}
}
