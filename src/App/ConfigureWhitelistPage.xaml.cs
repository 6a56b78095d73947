/*
 * Hosts a menu and a WebView2 in a page that can move itself into a separate owned window, and
 * adds two XAML converters. Clicking History reparents the page into a new window sized from the
 * main window, disables History and steps the main view back. SetHistoryEnabled(true) re-enables
 * History and closes that window. Help and About hand a string-table entry to the shell. The
 * converters map an enum match to a visibility and a size plus CornerRadius to a frozen rounded
 * outline.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using Microsoft.Web.WebView2.Core;

namespace App
{
    public sealed partial class BrowserPage2 : Page
    {
        /// <summary>
        /// Window the page was last moved into; null until History is first clicked, and
        /// SetHistoryEnabled(true) closes it.
        /// </summary>
        private AppWindowBase? _configWindow;

        public BrowserPage2()
        {
            InitializeComponent();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Called with false right after the window opens, so History cannot open a second window
        /// while one is shown.
        /// </summary>
        public void SetHistoryEnabled(bool enable)
        {
            HistoryMenuItem.IsEnabled = enable;

            if (enable)
            {
                _configWindow?.Close();
            }
        }


        private void whitelistMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Setting Content to this page reparents it into the new window, which is 50 smaller
            // than the owner in each direction and centred on it, e.g. an 800 by 600 main window
            // gives 750 by 550.
            this._configWindow = new AppWindowBase
            {
                Title = ResourceStringTable.GetString(104990101),
                Height = ActiveViewLocator.MainWindow.Height - 50,
                Width = ActiveViewLocator.MainWindow.Width - 50,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = ActiveViewLocator.MainWindow,
                Content = this
            };

            _configWindow.Show();
            // Passing false skips the close branch, so the window just shown stays open.
            SetHistoryEnabled(false);

            // Moves the main view off this page now that the page lives in the new window; skipped
            // when there is no data context or the command cannot execute.
            if (ActiveViewLocator.GetViewDataContext()?.NavigateBackCommand.CanExecute(null) == true)
            {
                ActiveViewLocator.GetViewDataContext().NavigateBackCommand.Execute(null);
            }
        }

        private void reportIssueMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With UseShellExecute the string is opened by the shell rather than run as an
                // executable, so its default handler decides what launches.
                Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(105020159))
                {
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                // Any launch failure is reported with its message instead of propagating out of
                // the click handler.
                MessageBox.Show(ex.Message, ResourceStringTable.GetString(104990135), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void checkUpdateMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(104990144))
                {
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceStringTable.GetString(104990135), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void CoreWebView22_InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // CoreWebView2 exists only once initialization completes, so Settings cannot be
            // reached before this event.
            if (!e.IsSuccess)
            {
                return;
            }

            this.WebView.CoreWebView2.Settings.AreDevToolsEnabled = false;
        }
    }

    internal sealed partial class VisibilityConverter2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Visible only when value is a RepositoryType equal to the parameter; a null parameter
            // or a value of another type yields Collapsed.
            if (value is RepositoryType r && parameter != null && r == (RepositoryType)parameter)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class CornerRadiusGeometryConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            const double MinRadius = double.Epsilon;

            if (values.Length == 3 &&
                values[0] is double width &&
                values[1] is double height &&
                values[2] is CornerRadius cornerRadius)
            {
                // A width or height of zero or less gives an empty geometry instead of a path.
                if (width < MinRadius || height < MinRadius)
                {
                    return Geometry.Empty;
                }
                else
                {
                    return RoundRectangleGeometry(width, height, cornerRadius);
                }
            }

            // A wrong count or wrong value types return UnsetValue, so the binding uses its
            // fallback.
            return DependencyProperty.UnsetValue;

            // Traces the outline clockwise from the end of the top-left arc, turning 90 degrees at
            // each corner with that corner's radius: width 100, height 40 and all radii 8 give a
            // start at (8,0), a line to (92,0), an arc to (100,8), a line to (100,32), an arc to
            // (92,40), a line to (8,40), an arc to (0,32), a line to (0,8) and an arc back to
            // (8,0).
            static PathGeometry RoundRectangleGeometry(double width, double height, CornerRadius cornerRadius)
            {
                var geometry = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
                    {
                        new PathFigure(new Point(cornerRadius.TopLeft, default), new PathSegment[]
                        {
                            new LineSegment(new Point(width - cornerRadius.TopRight, default), false),
                            new ArcSegment(new Point(width, cornerRadius.TopRight), new Size(cornerRadius.TopRight, cornerRadius.TopRight), 90, false, SweepDirection.Clockwise, false),
                            new LineSegment(new Point(width, height - cornerRadius.BottomRight), false),
                            new ArcSegment(new Point(width - cornerRadius.BottomRight, height), new Size(cornerRadius.BottomRight, cornerRadius.BottomRight), 90, false, SweepDirection.Clockwise, false),
                            new LineSegment(new Point(cornerRadius.BottomLeft, height), false),
                            new ArcSegment(new Point(default, height - cornerRadius.BottomLeft), new Size(cornerRadius.BottomLeft, cornerRadius.BottomLeft), 90, false, SweepDirection.Clockwise, false),
                            new LineSegment(new Point(default, cornerRadius.TopLeft), false),
                            new ArcSegment(new Point(cornerRadius.TopLeft, default), new Size(cornerRadius.TopLeft, cornerRadius.TopLeft), 90, false, SweepDirection.Clockwise, false)
                        }, false)
                    }
                };

                // Freezing makes the geometry immutable, so it can be shared across threads and
                // bindings.
                geometry.Freeze();
                return geometry;
            }
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way only.
            throw new NotSupportedException();
        }
    }
}
