/*
 * The data context of KeyCaptureBorder: the gesture a hotkey had (Original) and the one typed
 * (Result). CloseCmd confirms and CancelCmd drops the typed gesture; both then call CloseAction,
 * which the host sets to close its window. The dialog result is true only after CloseCmd.
 */
using System;
using System.Windows.Input;

namespace App
{
	public sealed class HotkeyPromptArgs : ViewModelBase, IDialog<bool>
	{
		private bool _confirmed;

		public HotkeyPromptArgs(KeyGesture original)
		{
			Original = original;
		}

		public KeyGesture Original { get; }

		public KeyGesture Result { get; set; }

		public RelayCommand CloseCmd => new RelayCommand(_ =>
		{
			_confirmed = true;
			CloseAction?.Invoke();
		});

		public RelayCommand CancelCmd => new RelayCommand(_ =>
		{
			Result = null;
			_confirmed = false;
			CloseAction?.Invoke();
		});

		bool IDialog<bool>.Result
		{
			get => _confirmed;
			set => _confirmed = value;
		}

		public Action CloseAction { get; set; }
	}
}
