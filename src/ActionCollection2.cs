/*
 * Holds a set of behaviors and attaches each one to the host element when the collection is
 * attached. It detaches all of them when the collection is detached.
 */
using System.Windows;
using App;

public sealed class ActionCollection2 : AttachableCollection<TriggerActionBase>
{
    protected override void OnAttached() { foreach (var item in this) item.Attach(AssociatedObject); }
    protected override void OnDetaching() { foreach (var item in this) item.Detach(); }
    /// <summary>
    /// Items added before the collection has a host are skipped here, and OnAttached attaches them
    /// later.
    /// </summary>
    internal override void AttachItem(TriggerActionBase item) { if (AssociatedObject is not { } targetObject) return; item.Attach(targetObject); }
    internal override void DetachItem(TriggerActionBase item) { if (((AttachedHost)item).GetAssociatedObject() is not { }) return; item.Detach(); }
    protected override System.Windows.Freezable CreateInstanceCore() { return new ActionCollection2(); }
}
