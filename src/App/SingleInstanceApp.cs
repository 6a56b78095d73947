/*
 * Applies the user's font size to a window, or to every open window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace App
{
    public static class SingleInstanceApp
    {
        /// <summary>A null size is the saved GlobalFontSize; a null window means every open window.</summary>
        public static void ApplyFontSize(int? size, Window window)
        {
            double fontSize = size ?? UserSettings.AppSettings.GlobalFontSize;
            IEnumerable<Window> windows = window != null ? new[] { window } : Application.Current.Windows.OfType<Window>();
            foreach (Window target in windows)
            {
                target.FontSize = fontSize;
            }
        }
    }
}
