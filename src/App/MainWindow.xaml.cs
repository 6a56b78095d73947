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
        }

        public App.Controls.ShellWindow ShellWindow => Shell.HostWindow;
    }
}
