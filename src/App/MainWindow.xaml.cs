/*
 * The main window: its whole content is the shell view, whose ShellWindow hosts the pages. It opens
 * with the user's window settings (size, position, maximised, font size, drawing, Mica, start page)
 * and keeps its placement in the settings when it closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace App
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            UserSettings settings = UserSettings.AppSettings;
            // The header's own brushes where the user set no header colour.
            settings.RefreshHeaderBrushes();
            InitializeComponent();
            ContentRendered += (_, _) => IsReady = true;
            Loaded += OnLoaded;
            SingleInstanceApp.ApplyFontSize(null, this);
            // The saved size; the window's own size stays when none is saved.
            if (settings.MainWindowWidth > 0 && settings.MainWindowHeight > 0)
            {
                Width = settings.MainWindowWidth;
                Height = settings.MainWindowHeight;
            }
            // The saved position, unless the window is to be centred; 0,0 (the default, and the
            // reset at start) centres it.
            if (!settings.AutoCenterMainWindowOnStart && (settings.MainWindowLeft != 0 || settings.MainWindowTop != 0))
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = settings.MainWindowLeft;
                Top = settings.MainWindowTop;
            }
            if (settings.MaximizeMainWindowOnStart)
            {
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>True once the window has been drawn; the command-line options wait for it.</summary>
        public bool IsReady { get; private set; }

        public App.Controls.ShellWindow ShellWindow => Shell?.HostWindow;

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Turned off by the safe-mode answer at start: the window draws in software.
            if (!UserSettings.AppSettings.EnableHardwareAcceleration)
            {
                this.GetHwndSource().CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
            }
            if (UserSettings.AppSettings.UseMicaEffect)
            {
                WindowDpiHelper.ApplyWindowTheme(this);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.KeepWindowOnScreen();
            // The page shown at start, by its AppPage number; 0, the dashboard, shows already.
            if (UserSettings.AppSettings.StartupPageIndex > 0 && DataContext is ShellViewModel shell)
            {
                shell.SelectedPage = (AppPage)UserSettings.AppSettings.StartupPageIndex;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // A maximised or minimised window keeps the placement it goes back to; a window never
            // shown (the login refused) has none.
            Rect bounds = WindowState == WindowState.Normal ? new Rect(Left, Top, Width, Height) : RestoreBounds;
            if (IsLoaded && !bounds.IsEmpty)
            {
                UserSettings.AppSettings.MainWindowLeft = bounds.Left;
                UserSettings.AppSettings.MainWindowTop = bounds.Top;
                UserSettings.AppSettings.MainWindowWidth = bounds.Width;
                UserSettings.AppSettings.MainWindowHeight = bounds.Height;
            }
        }
    }
}
