/*
 * A WPF command that forwards to delegates.
 */
using System;

public sealed class RelayCommand:System.Windows.Input.ICommand{
	private readonly Action<object> execute;
	private readonly Predicate<object> canExecute;
	public RelayCommand(Action<object> execute,Predicate<object> canExecute=null){
		// A null execute delegate throws at construction, so Execute never meets a null delegate.
		this.execute=execute??throw new ArgumentNullException(ResourceStringTable.GetString(105033773));
		this.canExecute=canExecute;
	}
	public bool CanExecute(object parameter){
		var predicate=canExecute;
		if(predicate==null){
			return true;
		}
		return predicate.Invoke(parameter);
	}
	event System.EventHandler System.Windows.Input.ICommand.CanExecuteChanged{
		add{
			// Forwarding to RequerySuggested lets WPF re-query CanExecute on its own input events,
			// so the command never raises the event itself.
			System.Windows.Input.CommandManager.RequerySuggested+=value;
		}
		remove{
			System.Windows.Input.CommandManager.RequerySuggested-=value;
		}
	}
	public void Execute(object parameter){
		execute.Invoke(parameter);
	}
}
