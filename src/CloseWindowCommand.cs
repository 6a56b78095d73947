/*
 * Always executable: closes the window given as parameter (or the window holding the element
 * given), else the active window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

public sealed class CloseWindowCommand : ICommand
{
    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public void Execute(object parameter)
    {
        Window window = parameter as Window ?? (parameter is DependencyObject element ? Window.GetWindow(element) : null)
            ?? Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
        window?.Close();
    }
}
