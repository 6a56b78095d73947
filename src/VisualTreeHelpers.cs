using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using App;

internal static class VisualTreeHelpers
{
    /// <summary>
    /// Walks up the visual tree one GetParent call at a time and returns the first ancestor that is
    /// a TrainerPage2. The element itself is never tested, and null is returned once the root is
    /// passed. The recursion is as deep as the distance to the match or to the root.
    /// </summary>
    internal static TrainerPage2? FindVisualAncestor(DependencyObject element) {
        DependencyObject parent = VisualTreeHelper.GetParent(element);
        if (parent == null)
        {
            return null;
        }

        TrainerPage2 page = parent as TrainerPage2;
        if (page != null)
        {
            return page;
        }

        return FindVisualAncestor(parent);
    }
}
