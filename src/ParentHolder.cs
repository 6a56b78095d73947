/*
 * A Freezable that holds one parent of a required type and notifies listeners when the parent is
 * set or cleared. Reads and writes go through Freezable's preamble and postscript calls, so
 * thread-access and frozen-state checks apply to the parent field. A parent can be set only once
 * and must be cleared before another is assigned. Derived types hook in through OnParentChanged
 * and OnParentClearing.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;

public abstract class ParentHolder : Animatable, AttachedHost
{
    private DependencyObject parent;
    private readonly Type targetType;
    private EventHandler changed;

    internal ParentHolder(Type targetType)
    {
        this.targetType = targetType;
    }

    protected DependencyObject GetParent()
    {
        ReadPreamble();
        return parent;
    }

    protected Type GetTargetType()
    {
        ReadPreamble();
        return targetType;
    }

    public void SetParent(DependencyObject value)
    {
        // Setting the same parent again, or null when there is none, returns without raising
        // anything.
        if (Equals(value, GetParent()))
            return;

        // Any other change while a parent is set throws, including SetParent(null); ClearParent is
        // the way to detach.
        if (GetParent() != null)
            throw new InvalidOperationException(ResourceText2.Message02());

        if (value != null && !GetTargetType().IsInstanceOfType(value))
            throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ResourceText2.Message12(), GetType().Name, value.GetType().Name, GetTargetType().Name));

        // WritePreamble throws if the object is frozen. WritePostscript raises Freezable's own
        // change notification before the local changed handlers run.
        WritePreamble();
        parent = value;
        WritePostscript();
        RaiseChanged();
        OnParentChanged();
    }

    public void ClearParent()
    {
        // The hook runs before the field is cleared, so overrides still see the old parent.
        OnParentClearing();
        WritePreamble();
        parent = null;
        WritePostscript();
        RaiseChanged();
    }

    DependencyObject AttachedHost.GetAssociatedObject()
    {
        return GetParent();
    }

    internal void AddChanged(EventHandler handler)
    {
        EventHandler current = changed;
        EventHandler previous;
        // A lock-free compare-and-swap loop: if another thread replaced the delegate between the
        // read and the exchange, the combine is retried against the new value.
        do
        {
            previous = current;
            current = Interlocked.CompareExchange(ref changed, (EventHandler)Delegate.Combine(previous, handler), previous);
        }
        while (current != previous);
    }

    internal void RemoveChanged(EventHandler handler)
    {
        EventHandler current = changed;
        EventHandler previous;
        do
        {
            previous = current;
            current = Interlocked.CompareExchange(ref changed, (EventHandler)Delegate.Remove(previous, handler), previous);
        }
        while (current != previous);
    }

    protected override Freezable CreateInstanceCore()
    {
        // Clones by the runtime type, so concrete subclasses need a public parameterless
        // constructor.
        return (Freezable)Activator.CreateInstance(GetType());
    }

    private void RaiseChanged()
    {
        changed?.Invoke(this, new EventArgs());
    }

    protected virtual void OnParentChanged()
    {
    }

    protected virtual void OnParentClearing()
    {
    }
}
