/*
 * Hosts a window owned by the main window with a ScanViewModel as its data context. Construction
 * links the view model and registers with the navigator, unloading undoes both, and a mouse press
 * on any of the three lists runs the select command for the process clicked.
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
        // The form closes the window through this command once a game is submitted.
        CommandBindings.Add(new CommandBinding(ShellCommands.ShellCommand12, (_, _) => Close()));
    }

    private void OnClosed(object? sender, RoutedEventArgs e)
    {
        // The key must match the one registered in the constructor, or the entry stays registered.
        GameLauncher.Unregister("Submit a process opened");
        ((ScanViewModel)DataContext).Dispose();
        ActiveViewLocator.GetViewDataContext().GameSearchWindow = null;
    }

    /// <summary>
    /// Runs before the list changes its selection, so the process is taken from the item clicked.
    /// </summary>
    private void OnProcessPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        object process = (e.OriginalSource as FrameworkElement)?.DataContext;
        if (((ScanViewModel)DataContext).SelectProcessCommand.CanExecute(process))
            ((ScanViewModel)DataContext).SelectProcessCommand.Execute(process);
    }
}
