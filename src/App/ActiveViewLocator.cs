/*
 * Finds the main window, the shell content, the active window and the main view model.
 */
using System.Linq;
using System.Windows;

namespace App
{
    public static class ActiveViewLocator
    {
        public static MainWindow MainWindow => Application.Current?.MainWindow as MainWindow;

        /// <summary>The shell content of the main window: dashboard, loading indicator, page host.</summary>
        public static App.Controls.ShellWindow CurrentWindow => MainWindow?.ShellWindow;

        /// <summary>The window that has the focus, else the main window once it has been shown (a window can't own another before).</summary>
        public static Window ActiveWindow => Application.Current?.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive) ?? (MainWindow?.IsLoaded == true ? MainWindow : null);

        public static ShellViewModel GetViewDataContext()
        {
            return MainWindow?.DataContext as ShellViewModel;
        }

        /// <summary>The view model that holds the catalogue's collection views: the main view model.</summary>
        public static ShellViewModel GetContentContext()
        {
            return GetViewDataContext();
        }
    }
}
