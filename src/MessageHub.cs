/*
 * Keeps a dictionary of loaders in step with the keys a subclass reports. Each GetHandlers call
 * that includes the Tracked flag asks for the current keys, resolves newly seen keys in parallel
 * on the thread pool, drops keys that have gone and returns a snapshot of the loaders that remain.
 * The subclass supplies the key list and the resolver through abstract methods, which the
 * constructor wires into a private Subscriptions holder. GetScheduler returns null until Start has
 * created and initialized the scheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

abstract class MessageHub
{
  private Subscriptions subscriptions;

  private ResourceLookup scheduler;

  internal void Start()
  {
    SetScheduler(CreateScheduler());
    GetScheduler().Initialize();
  }

  protected MessageHub()
  {
    this.subscriptions = new Subscriptions
    {
      getKeys = GetKeys,
      tryResolve = TryResolve
    };
  }

  protected abstract object[] GetKeys();

  protected abstract bool TryResolve(object key, out TrackedLoader loader);

  public abstract string DescribeSource();

  public abstract bool HasPendingWork();

  /// <summary>
  /// Diffs the current keys against the cached ones while holding syncRoot, so only one refresh
  /// runs at a time. For example, with cached {A, B} and current {B, C}, it resolves C, removes A
  /// and returns B's loader plus C's if C resolved.
  /// </summary>
  private IEnumerable<TrackedLoader> CollectHandlers(Subscriptions source)
  {
    Dictionary<object, TrackedLoader> handlers = source.handlers;
    Subscriptions.TryResolveHandler tryResolve;
    object[] added, current;
    TrackedLoader[] result;
    int completed;
    lock (source.syncRoot)
    {
      tryResolve = source.tryResolve;
      current = source.getKeys();
      added = current.Except<object>(handlers.Keys).ToArray();
      object[] removed = handlers.Keys.Except(current).ToArray();
      if (added.Length != 0)
      {
        completed = 0;
        // Each work item counts itself done whether or not its key resolved. A key that fails to
        // resolve is never cached, so it counts as added again on the next refresh.
        WaitCallback workCallback = key =>
        {
          TrackedLoader loader;
          if (tryResolve(key, out loader))
          {
            // Workers run concurrently, so every add to the dictionary happens under a lock.
            lock (handlers)
            {
              handlers.Add(key, loader);
              TraceLog.Write(ResourceStringTable.GetString(105046334), key);
            }
          }
          lock (handlers)
          {
            completed++;
            Monitor.Pulse(handlers);
          }
        };
        foreach (object key in added)
        {
          ThreadPool.QueueUserWorkItem(workCallback, key);
        }
        lock (handlers)
        {
          // Blocks the caller until every queued key has reported. The loop rechecks the count
          // because each pulse wakes the waiter after only one completion.
          while (completed != added.Length)
          {
            Monitor.Wait(handlers);
          }
        }
      }
      // Removals run on the calling thread after all workers have finished, so they never race
      // with an add.
      foreach (object key in removed)
      {
        handlers.Remove(key);
        TraceLog.Write(ResourceStringTable.GetString(105046367), key);
      }
      // Copies the values, so the returned sequence does not change when a later refresh edits the
      // dictionary.
      result = handlers.Values.ToArray();
    }
    return result;
  }

  public IEnumerable<TrackedLoader> GetHandlers(ItemFlags flags)
  {
    IEnumerable<TrackedLoader> enumerable = Enumerable.Empty<TrackedLoader>();
    // Only the Tracked bit is tested; flags without it give an empty sequence.
    ItemFlags selected = flags & ItemFlags.Tracked;
    if (selected != 0)
    {
      enumerable = enumerable.Concat<TrackedLoader>(CollectHandlers(subscriptions));
    }
    return enumerable;
  }

  public virtual bool SupportsReplay()
  {
    return false;
  }

  private void SetScheduler(ResourceLookup value)
  {
    scheduler = value;
  }

  public ResourceLookup GetScheduler()
  {
    return scheduler;
  }

  protected virtual ResourceLookup CreateScheduler()
  {
    return new NamedSyncProvider();
  }

  /// <summary>
  /// Runs the action inline on the calling thread; subclasses can override this to run it
  /// elsewhere.
  /// </summary>
  protected virtual void Dispatch(Action action)
  {
    action();
  }

  /// <summary>
  /// The argument must be a ManualResetEvent, or the cast throws when Dispatch runs the delegate.
  /// </summary>
  internal void Publish(object waitHandle)
  {
    Dispatch(delegate
    {
      ((ManualResetEvent)waitHandle).Set();
    });
  }

  protected static void EnsureCondition(bool condition, string message)
  {
    if (!condition)
    {
      throw new InvalidOperationException(message);
    }
  }

  private sealed class Subscriptions
  {
    public Subscriptions()
    {
      this.handlers = new Dictionary<object, TrackedLoader>();
      this.syncRoot = new object();
    }

    public GetKeysHandler getKeys;

    public object syncRoot;

    public Dictionary<object, TrackedLoader> handlers;

    public TryResolveHandler tryResolve;

    public delegate object[] GetKeysHandler();

    public delegate bool TryResolveHandler(object key, out TrackedLoader loader);
  }
}
