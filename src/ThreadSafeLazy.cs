/*
 * Builds a factory's result on the first read of Value and then reuses it, so threads can share
 * one instance. A flag records whether a value is present, and Value, its setter and ReleaseValue
 * all read or change that flag. Enumeration only checks the flag, so enumerating never runs the
 * factory and yields nothing until a value exists. ReleaseValue, which Dispose also calls, clears
 * the flag so that the next read builds a fresh value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Provides an enumerable wrapper that guarantees lazy initialization and
/// thread safety.
/// </summary>
/// <remarks>
/// <para>
/// This class is useful when a value needs to be initialized lazily on first
/// access, and the initialization must be thread-safe. Reading
/// <see cref="Value"/> executes the <see cref="Func{TResult}"/> factory method
/// only once, even if the <see cref="ThreadSafeLazy{T}"/> object is shared
/// across multiple threads. Enumerating yields the value only once it has been
/// created.
/// </para>
/// </remarks>
/// <typeparam name="T">
/// The type of object being lazy-loaded.
/// </typeparam>
public sealed class ThreadSafeLazy<T> : CacheBase<T>, ICacheControl, IEnumerable, IDisposable, IEnumerable<T>
{
    private readonly Func<T> getValue;
    private T value;
    private bool isValueLoaded;

    /// <summary>
    /// Creates and initializes a new instance of <see cref="ThreadSafeLazy{T}"/>.
    /// </summary>
    /// <param name="getValue">
    /// A <see cref="Func{TResult}"/> that returns the actual value.
    /// </param>
    public ThreadSafeLazy(Func<T> getValue)
    {
        this.getValue = getValue;
        this.value = default!;
    }

    /// <summary>
    /// Gets whether the value has been created or assigned.
    /// </summary>
    public bool IsCreated() => this.isValueLoaded;

    private void SetIsValueLoaded(bool value) => this.isValueLoaded = value;

    /// <summary>
    /// Gets the underlying value.
    /// </summary>
    /// <remarks>
    /// Use the <see cref="IsCreated"/> method to determine whether
    /// <see cref="Value"/> has already been loaded.
    /// </remarks>
    public T Value
    {
        // The outer check skips the lock once a value is loaded. The inner check stops a thread
        // that waited on the lock from running the factory a second time. The flag is set only
        // after the factory returns, so if the factory throws, nothing is marked loaded and the
        // next read tries again.
        get { if (!this.IsCreated()) { lock (this) { if (!this.IsCreated()) { this.value = this.getValue(); this.SetIsValueLoaded(true); } } } return this.value; }
        // Assigning a value marks it loaded, so the factory is not run for it.
        set { lock (this.getValue) { this.value = value; this.SetIsValueLoaded(true); } }
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        if (this.IsCreated())
        {
            yield return this.value;
        }
    }

    /// <inheritdoc />
    public IEnumerator GetEnumerator()
    {
        if (this.IsCreated())
        {
            yield return this.value!;
        }
    }

    /// <summary>
    /// Releases the created value, disposing it when it is disposable.
    /// </summary>
    public void ReleaseValue()
    {
        // The test looks at T itself, so when T is object, a disposable instance held in it is not
        // disposed here. In both branches the value field keeps its reference and only the flag
        // changes, so the next Value read runs the factory again.
        if (typeof(IDisposable).IsAssignableFrom(typeof(T)))
        {
            if (this.IsCreated())
            {
                lock (this)
                {
                    if (this.IsCreated())
                    {
                        (this.value as IDisposable)?.Dispose();
                        this.SetIsValueLoaded(false);
                    }
                }
            }
        }
        else
        {
            this.SetIsValueLoaded(false);
        }
    }

    public void Dispose()
    {
        this.ReleaseValue();
    }
}
