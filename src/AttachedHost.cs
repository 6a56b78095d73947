/*
 * An object that is attached to one host element at a time: behaviors (ParentHolder), trigger
 * actions (TriggerActionBase) and the collections that hold them. GetAssociatedObject gives that
 * element, or null while the object is detached.
 */
using System.Windows;

public interface AttachedHost
{
    DependencyObject GetAssociatedObject();
}
