/*
 * Keeps each ParentHolder in the collection pointed at the element the collection is attached to.
 * Every item gets that parent on attach and loses it on detach. Items added later get the parent
 * only if an element is already attached.
 */
using System.Windows;

public sealed class AttachedBehaviors : AttachableCollection<ParentHolder>
{
  protected override void OnAttached()
  {
    foreach (ParentHolder item in this)
    {
      item.SetParent(AssociatedObject);
    }
  }

  protected override void OnDetaching()
  {
    foreach (ParentHolder item in this)
    {
      item.ClearParent();
    }
  }

  internal override void AttachItem(ParentHolder item)
  {
    if (item != null)
    {
      if (AssociatedObject != null)
      {
        item.SetParent(AssociatedObject);
      }
    }
  }

  /// <summary>
  /// Clears the parent only on items that currently have one.
  /// </summary>
  internal override void DetachItem(ParentHolder item)
  {
    if (item != null && ((AttachedHost)item).GetAssociatedObject() != null)
    {
      item.ClearParent();
    }
  }

  protected override global::System.Windows.Freezable CreateInstanceCore()
  {
    return new AttachedBehaviors();
  }
}
