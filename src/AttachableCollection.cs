/*
 * A Freezable collection of attachable items that is itself attached to one host element.
 * Attach stores the host and lets the derived collection attach its items (OnAttached); Detach
 * does the reverse (OnDetaching) and forgets the host. Items added or removed later are handed
 * to AttachItem and DetachItem, which decide what to do depending on whether a host is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

public abstract class AttachableCollection<T> : FreezableCollection<T>, AttachedHost where T : DependencyObject
{
    private DependencyObject associatedObject;

    /// <summary>
    /// The items as they were after the last change, so that a Reset can detach the items that
    /// were removed, which the event no longer names.
    /// </summary>
    private readonly List<T> snapshot = new List<T>();

    internal AttachableCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
    }

    protected DependencyObject AssociatedObject
    {
        get
        {
            ReadPreamble();
            return associatedObject;
        }
    }

    protected abstract void OnAttached();

    protected abstract void OnDetaching();

    internal abstract void AttachItem(T item);

    internal abstract void DetachItem(T item);

    /// <summary>
    /// Attaching the current host again does nothing; attaching while another host is set throws.
    /// </summary>
    public void Attach(DependencyObject dependencyObject)
    {
        if (Equals(dependencyObject, AssociatedObject))
            return;

        if (AssociatedObject != null)
            throw new InvalidOperationException(ResourceText2.Message01());

        WritePreamble();
        associatedObject = dependencyObject;
        WritePostscript();
        OnAttached();
    }

    public void Detach()
    {
        // The items are detached while the host is still set.
        OnDetaching();
        WritePreamble();
        associatedObject = null;
        WritePostscript();
    }

    DependencyObject AttachedHost.GetAssociatedObject()
    {
        return AssociatedObject;
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                foreach (T item in e.NewItems)
                    Added(item);
                break;
            case NotifyCollectionChangedAction.Remove:
                foreach (T item in e.OldItems)
                    Removed(item);
                break;
            case NotifyCollectionChangedAction.Replace:
                foreach (T item in e.OldItems)
                    Removed(item);
                foreach (T item in e.NewItems)
                    Added(item);
                break;
            case NotifyCollectionChangedAction.Reset:
                foreach (T item in snapshot.ToArray())
                    Removed(item);
                foreach (T item in this)
                    Added(item);
                break;
        }
    }

    private void Added(T item)
    {
        snapshot.Add(item);
        AttachItem(item);
    }

    private void Removed(T item)
    {
        DetachItem(item);
        snapshot.Remove(item);
    }
}
