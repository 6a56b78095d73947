/*
 * Adapts a typed action and an optional predicate to WPF's ICommand, casting the untyped command
 * parameter to T.
 */
using System;
using System.Windows.Input;

public sealed class RelayCommand2<T> : ICommand
{
    private readonly Action<T> execute;
    private readonly Predicate<T> canExecute;

    public RelayCommand2(Action<T> execute, Predicate<T> canExecute = null)
    {
        this.execute = execute ?? throw new ArgumentNullException(ResourceStringTable.GetString(105033784));
        this.canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
        // Without a predicate the command is always executable.
        if (canExecute == null)
            return true;
        return canExecute((T)parameter);
    }

    /// <summary>
    /// Change notifications are forwarded to CommandManager.RequerySuggested, so WPF decides when
    /// CanExecute is queried again.
    /// </summary>
    event EventHandler ICommand.CanExecuteChanged
    {
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }

    public void Execute(object parameter)
    {
        execute((T)parameter);
    }
}
