/*
 * Hosts an InputDialogViewModel: the view model's OK and Cancel close this window, and the caller
 * reads Result and Value from the view model once ShowDialog returns.
 */
using System.Windows;

namespace App
{
    public sealed partial class InputDialogWindow : AppWindowBase
    {
        internal InputDialogWindow(InputDialogViewModel viewModel)
        {
            InitializeComponent();
            viewModel.Owner = this;
            viewModel.CloseAction = Close;
            DataContext = viewModel;
            Owner = ActiveViewLocator.ActiveWindow is { IsLoaded: true } owner && owner != this ? owner : null;
            Loaded += (_, _) => InputBox.Focus();
        }
    }
}
