/*
 * The shell's content: the dashboard, the loading indicator, the page host, and the grid in which
 * GameLauncher shows its dialogs.
 */
using System.Windows.Controls;

namespace App.Controls
{
    public partial class ShellWindow : UserControl
    {
        public ShellWindow()
        {
            InitializeComponent();
        }
    }
}
