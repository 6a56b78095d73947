/*
 * Hosts a window owned by the main window with a ScanViewModel as its data context. Construction
 * links the view model and registers with the navigator, unloading undoes both, and a mouse press
 * on any of the three lists runs the select command.
 */
using System.Windows;
using System.Windows.Input;

namespace App.Controls;

public sealed partial class GameSearchWindow : TransparentWindowBase
{
    public GameSearchWindow()
    {
        Owner = ActiveViewLocator.MainWindow;
        InitializeComponent();
        ((ScanViewModel)DataContext).OwnerWindow = this;
        GameLauncher.Register("Submit a process opened", this);
    }

    private void OnClosed(object? sender, RoutedEventArgs e)
    {
        // The key must match the one registered in the constructor, or the entry stays registered.
        GameLauncher.Unregister("Submit a process opened");
        ((ScanViewModel)DataContext).Dispose();
        ActiveViewLocator.GetViewDataContext().GameSearchWindow = null;
    }

    private void OnProcessPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (((ScanViewModel)DataContext).SelectProcessCommand.CanExecute(null))
            ((ScanViewModel)DataContext).SelectProcessCommand.Execute(null);
    }
}
