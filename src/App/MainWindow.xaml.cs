/*
 * The main window: its whole content is the shell view, whose ShellWindow hosts the pages.
 */
using System.Windows;

namespace App
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            ContentRendered += (_, _) => IsReady = true;
        }

        /// <summary>True once the window has been drawn; the command-line options wait for it.</summary>
        public bool IsReady { get; private set; }

        public App.Controls.ShellWindow ShellWindow => Shell.HostWindow;
    }
}
