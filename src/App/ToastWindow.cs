/*
 * A borderless, transparent window that shows the given content near the top-right corner of the
 * work area and stays until closed.
 */
using System.Windows;

namespace App
{
    /// <summary>
    /// A borderless, transparent <see cref="Window"/> that shows the given content.
    /// </summary>
    public sealed class ToastWindow : Window
    {
        /// <summary>
        /// Initializes a new <see cref="ToastWindow"/> instance.
        /// </summary>
        private ToastWindow()
        {
            // The constructor is private, so windows are made only through CreateToast.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
        }

        /// <summary>
        /// Shows a transparent window near the top right corner of the work area.
        /// </summary>
        /// <param name="viewModel">The ViewModel.</param>
        /// <returns>A <see cref="ToastWindow"/> window fully shown.</returns>
        public static ToastWindow CreateToast(object viewModel)
        {
            var window = new ToastWindow
            {
                Content = viewModel
            };

            // Show comes first because ActualWidth has no value until the window has been laid
            // out. For example, a 1920-wide work area and a 300-wide window give Left = 1920 - 300
            // - 50 = 1570.
            window.Show();
            var workarea = SystemParameters.WorkArea;
            window.Left = workarea.Width - window.ActualWidth - 50d;
            // The top edge is placed 50 units down, minus the window's top padding.
            window.Top = 50d - window.Padding.Top;
            return window;
        }
    }
}
