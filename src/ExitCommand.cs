/*
 * This command can always run, and it ends the WPF application through
 * Application.Current.Shutdown. Because CanExecute is constant, CanExecuteChanged is never raised.
 */
using System;
using System.Windows;
using System.Windows.Input;

/// <summary>
/// Represents a command that shuts the application down.
/// </summary>
public sealed class ExitCommand : ICommand
{
    public bool CanExecute(object parameter)
    {
        return true;
    }


    public void Execute(object parameter)
    {
        Application.Current.Shutdown();
    }

    public event EventHandler CanExecuteChanged;
}
