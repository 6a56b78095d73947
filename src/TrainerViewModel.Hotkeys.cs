/*
 * The trainer's hotkey jobs beside the key watch: changing one cheat's hotkey in the same key
 * capture the settings page uses, and ending a trainer's key watch, timers and waiting attach
 * when another trainer opens.
 */
using System.Windows.Input;
using App;

public sealed partial class TrainerViewModel
{
	/// <summary>The change button of a cheat in the list; the parameter is the cheat.</summary>
	public RelayCommand ChangeHotkeyCommand => new(ChangeHotkeyAsync, null);

	/// <summary>
	/// Copies the cheat's hotkey into the hotkey editor's target, lets the user type a new one and
	/// keeps it unless the capture was cancelled; the key is repainted on an RGB keyboard.
	/// </summary>
	private async void ChangeHotkeyAsync(object parameter)
	{
		var binder = new HotkeyBinder { SourceItem = (ToggleItem)parameter };
		var target = new HotkeyEditTarget();
		binder.CopyHotkey(target);
		var selection = new HotkeySelectionOptionsViewModel { Result = target.Result, BackupResult = target.BackupResult };
		await ProfileViewModel.ShowSelectionDialogAsync(selection);
		target.Result = selection.Result;
		if (target.Result == null || Equals(target.Result, target.BackupResult)) return;
		TrainerHotkeys.ClearKey(target.BackupResult);
		binder.SourceItem.Hotkey = target.Result;
	}

	/// <summary>Whether a key from the hook, with the modifiers held, is the given hotkey.</summary>
	private static bool IsHotkey(KeyGesture hotkey, Key key, ModifierKeys held)
	{
		return hotkey != null && hotkey.Key == key && hotkey.Modifiers == held;
	}

	/// <summary>The modifier keys held down now, whichever program has the focus.</summary>
	private static ModifierKeys HeldModifiers()
	{
		static bool Down(int virtualKey) => HookRegistry.GetAsyncKeyState(virtualKey) < 0;
		return (Down(0x11) ? ModifierKeys.Control : ModifierKeys.None)
			| (Down(0x10) ? ModifierKeys.Shift : ModifierKeys.None)
			| (Down(0x12) ? ModifierKeys.Alt : ModifierKeys.None)
			| (Down(0x5B) || Down(0x5C) ? ModifierKeys.Windows : ModifierKeys.None);
	}

	/// <summary>
	/// Stops this trainer when another one replaces it: its timers stop, its key-watch handlers are
	/// removed and a waiting attach ends, so its cheats no longer react to keys; its keys are unlit;
	/// its savegame backup stops, as its timer no longer sees the game exit.
	/// </summary>
	internal void Shutdown()
	{
		isShuttingDown = true;
		Savegame.StopBackup();
		tickTimer.Stop();
		statusTimer.Stop();
		hotkeyTimer.Stop();
		controllerTimer.Stop();
		syncTimer.Elapsed -= OnUpdateTimerElapsed;
		if (activeScan != null) activeScan.StateChanged -= HandleKeyboardHotkeys;
		ActiveViewLocator.GetViewDataContext().ProcessMonitor.StateChanged -= HandleKeyboardHotkeys;
		ActiveViewLocator.MainWindow.SizeChanged -= OnMainWindowSizeChanged;
		// Its keys go back to the unused colour until the new trainer paints its own.
		foreach (ToggleItem cheat in Trainer?.Cheats ?? new())
		{
			TrainerHotkeys.ClearKey(cheat.Hotkey);
		}
		TrainerHotkeys.Refresh();
	}
}
