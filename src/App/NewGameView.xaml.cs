/*
 * The dialog that requests a trainer for a new game, backed by a RequestDialogViewModel; closing
 * it removes it from the dialog host that GameLauncher.ShowWindow put it in.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class NewGameView : UserControl
    {
        public NewGameView()
        {
            DataContext = new RequestDialogViewModel { CloseAction = () => (Parent as GameLauncher)?.Close() };
            InitializeComponent();
        }
    }
}
