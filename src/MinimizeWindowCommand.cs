/*
 * Always executable: minimizes the window given as parameter (or the window holding the element
 * given), else the main window.
 */
using System;
using System.Windows;
using System.Windows.Input;

public sealed class MinimizeWindowCommand : ICommand
{
    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public void Execute(object parameter)
    {
        Window window = parameter as Window ?? (parameter is DependencyObject element ? Window.GetWindow(element) : null) ?? Application.Current.MainWindow;
        if (window != null)
        {
            window.WindowState = WindowState.Minimized;
        }
    }
}
