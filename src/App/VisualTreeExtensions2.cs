/*
 * Walks the visual tree below an element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace App
{
    public static class VisualTreeExtensions2
    {
        /// <summary>Every visual below root, depth first; none for a null root.</summary>
        public static IEnumerable<Visual> FindVisuals(Visual root)
        {
            if (root == null)
                yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                if (VisualTreeHelper.GetChild(root, i) is Visual child)
                {
                    yield return child;
                    foreach (var descendant in FindVisuals(child))
                        yield return descendant;
                }
            }
        }
    }
}
