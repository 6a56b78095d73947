/*
 * The dialog that requests a trainer for a new game, backed by a RequestDialogViewModel; closing
 * it removes it from the dialog host that GameLauncher.ShowWindow put it in.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class NewGameView : UserControl
    {
        public NewGameView() : this(new RequestDialogViewModel())
        {
        }

        /// <summary>The dialog on a request its opener made (with the game set before the bindings read it).</summary>
        public NewGameView(RequestDialogViewModel request)
        {
            request.CloseAction = () => (Parent as GameLauncher)?.Close();
            DataContext = request;
            InitializeComponent();
        }
    }
}
