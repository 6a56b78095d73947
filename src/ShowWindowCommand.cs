/*
 * Always executable. When a main window exists but is not visible, it is shown and activated; an
 * already visible window is left untouched.
 */
using System;
using System.Windows.Input;

public sealed class ShowWindowCommand : ICommand
{
	public event EventHandler CanExecuteChanged;

	public bool CanExecute(object parameter)
	{
		return true;
	}

	public void Execute(object parameter)
	{
		if (System.Windows.Application.Current.MainWindow != null &&
			System.Windows.Application.Current.MainWindow.Visibility is
			not System.Windows.Visibility.Visible)
		{
			System.Windows.Application.Current.MainWindow.Show();
			WindowDpiHelper.ActivateWindow(System.Windows.Application.Current.MainWindow);
		}
	}
}
