/*
 * Extension that climbs one level from an element, returning null for a null element or one that
 * has no parent.
 */
using System.Windows;
using System.Windows.Media;

public static class TreeExtensions
{
    public static DependencyObject GetVisualOrLogicalParent(this DependencyObject element)
    {
        DependencyObject parent = null;
        if (element != null)
        {
            // Visuals try the visual tree first and fall back to the logical parent; other objects
            // use only the logical tree.
            parent = ((element is Visual) ? (VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element)) : LogicalTreeHelper.GetParent(element));
        }
        return parent;
    }
}
