/*
 * Finds the panel host of an element: the flyout window whose content panel holds it.
 */
using System.Windows;

namespace App.Controls
{
    internal static class TreeHelper
    {
        /// <summary>The flyout window the element stands in, or null when it stands elsewhere.</summary>
        public static FlyoutWindow FindPanelHost(DependencyObject element)
        {
            return Window.GetWindow(element) as FlyoutWindow;
        }
    }
}
