/*
 * The shell's content: the dashboard, the loading indicator, the page host, and the grid in which
 * GameLauncher shows its dialogs.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Navigation;

namespace App.Controls
{
    public partial class ShellWindow : UserControl
    {
        public ShellWindow()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Hosts a Page in a frame of its own, since only a window or a frame can hold a Page; each page
    /// keeps its one frame, so going back to it shows it again.
    /// </summary>
    public sealed class PageInFrameConverter : IValueConverter
    {
        private static readonly ConditionalWeakTable<Page, Frame> frames = new ConditionalWeakTable<Page, Frame>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Page page ? frames.GetValue(page, p =>
            {
                // A page in a frame doesn't inherit from the window, so it follows the main window's
                // font size, which ApplyFontSize sets at start and on each change of the setting.
                p.SetBinding(Page.FontSizeProperty, new Binding(nameof(Window.FontSize)) { Source = Application.Current.MainWindow });
                return new Frame { Content = p, NavigationUIVisibility = NavigationUIVisibility.Hidden };
            }) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
