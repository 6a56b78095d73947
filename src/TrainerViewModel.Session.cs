/*
 * Runs the selected entry's embedded script. It then either hands a mode to the key-up handler, or
 * launches the game and polls until it is running, and notifies the user if that fails. UpdatePage
 * swaps two overlay content slots to resources chosen by view mode, hiding the matching panel
 * during each swap. The nested classes hold small per-item helpers: a case-insensitive match
 * against the held game, a hotkey copier, and CheatFilter2. CheatFilter2's static delegate slots
 * match the shapes of its checks on visibility, availability, store platform and text prefixes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using App;

public sealed partial class TrainerViewModel : ViewModelBase
{
	/// <summary>
	/// This is async void, so callers cannot await it. It ends in one of four ways: a silent return
	/// when the script fails, HandleKeyUpAsync, HandleKeyDownAsync after a successful launch, or
	/// the cannot-find-game notification followed by yjn.
	/// </summary>
	private async void LaunchGame(uint mode)
	{
		if (this.Trainer.primaryEntry != null)
		{
			using (LuaScriptHost host = new LuaScriptHost())
			{
				// The entry's Label is the script source; when both marker strings appear, only
				// the text between them is run.
				string script = this.Trainer.primaryEntry.Label;
				if (script.Contains(ResourceStringTable.GetString(104993426)) && script.Contains(ResourceStringTable.GetString(104993439)))
				{
					// The start is six characters past where the first marker begins and the end
					// is the second marker's index, so markers found at 10 and 40 give
					// SliceText(script, 16, 40); both searches are ordinal and find the first
					// occurrence.
					script = TextUtils.SliceText(script, script.IndexOf(ResourceStringTable.GetString(104993426), StringComparison.Ordinal) + 6, script.IndexOf(ResourceStringTable.GetString(104993439), StringComparison.Ordinal));
				}
				// A failed script stops everything here: no launch, no notification, and both
				// entries stay as they were.
				if (!host.RunScript(script, default(SymbolMode)))
				{
					return;
				}
				// With pending changes, the entry just run moves to secondaryEntry and
				// primaryEntry is cleared, so the next call skips this script block.
				if (this.Trainer.hasPendingChanges)
				{
					this.Trainer.secondaryEntry = this.Trainer.primaryEntry;
					this.Trainer.primaryEntry = null;
				}
			}
		}
		// A nonzero mode, or a game already running, skips launching; the key-up task is started
		// but not awaited.
		if (mode != 0 || this.IsGameRunning)
		{
			this.HandleKeyUpAsync(mode);
			return;
		}
		// Launching needs the LaunchGameOnKey flag and a game path; the || short-circuits, so
		// TrySetGamePathFromEntries runs only when GamePath is null or empty.
		if (ActiveViewLocator.GetViewDataContext().MobileVM2.LaunchGameOnKey && (!string.IsNullOrEmpty(this.TrainerSettings.GamePath) || this.TrySetGamePathFromEntries()))
		{
			this.LaunchGameCommand.Execute(null);
			int retryCount = 0;
			// Polls once per second; retryCount reaches 11 after the eleventh delay and the loop
			// breaks, so the wait lasts at most about 11 seconds.
			while (!this.IsGameRunning)
			{
				await Task.Delay(1000);
				retryCount++;
				if (retryCount > 10)
				{
					break;
				}
			}
			if (this.IsGameRunning)
			{
				// Once the game is running, waits a further five seconds, then starts
				// HandleKeyDownAsync with mode 0 without awaiting it.
				await Task.Delay(5000);
				this.HandleKeyDownAsync(0u);
				return;
			}
		}
		// Reached both when the launch preconditions fail and when polling times out.
		EventNotifier.SystemNotification(EventNotifier.NativeHandle.TrainerCannotFindGame, false);
		this.OnPropertyChanged(ResourceStringTable.GetString(104993448));
	}

	private async void UpdatePage()
	{
		// Waits in 100 ms steps, with no timeout, until OverlayHost and its ahqo are both
		// non-null.
		while (this.OverlayHost == null || this.OverlayHost.ahqo == null)
		{
			await Task.Delay(100);
		}
		// On the default page, ahqo is collapsed during the ahqp content swap and made visible
		// again afterwards.
		if (this.SelectedTrainerPage == default(TrainerPage))
		{
			this.OverlayHost.ahqo.Visibility = Visibility.Collapsed;
		}
		// The default view mode, Grid, and every other TrainerViewMode each map to their own
		// resource key.
		this.OverlayHost.ahqp.Content = this.ListViewEnabled == default(TrainerViewMode)
			? this.OverlayHost.FindResource(ResourceStringTable.GetString(104993542))
			: this.ListViewEnabled == TrainerViewMode.Grid
				? this.OverlayHost.FindResource(ResourceStringTable.GetString(104993757))
				: this.OverlayHost.FindResource(ResourceStringTable.GetString(104993725));
		if (this.SelectedTrainerPage == default(TrainerPage))
		{
			this.OverlayHost.ahqo.Visibility = Visibility.Visible;
		}
		// The Editor page gets the same hide, swap, show sequence for ahqr around the ahqs swap.
		if (this.SelectedTrainerPage == TrainerPage.Editor)
		{
			this.OverlayHost.ahqr.Visibility = Visibility.Collapsed;
		}
		this.OverlayHost.ahqs.Content = this.ListViewEnabled == default(TrainerViewMode)
			? this.OverlayHost.FindResource(ResourceStringTable.GetString(104993646))
			: this.ListViewEnabled == TrainerViewMode.Grid
				? this.OverlayHost.FindResource(ResourceStringTable.GetString(104993610))
				: this.OverlayHost.FindResource(ResourceStringTable.GetString(104993579));
		if (this.SelectedTrainerPage == TrainerPage.Editor)
		{
			this.OverlayHost.ahqr.Visibility = Visibility.Visible;
		}
	}

	private async void ConfirmResetHotkeys(object parameter)
	{
		// Offers Cancel and Yes; a null result or Cancel leaves the hotkeys untouched.
		DialogChoice? choice = await ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(104995279), DialogChoice.Cancel | DialogChoice.Yes, null);
		if (choice == DialogChoice.Yes)
		{
			this.ResetHotkeys.Execute(null);
		}
	}

	private sealed class GameNameFilter
	{
		public NativeMethods2.ProcessEntry32 Game;

		internal bool MatchesName(string name)
		{
			// Ordinal, case-insensitive equality, so culture settings do not change the result.
			return this.Game.ExeFile.Equals(name, StringComparison.OrdinalIgnoreCase);
		}
	}

	private sealed class HotkeyBinder
	{
		public ToggleItem SourceItem;

		internal void CopyHotkey(HotkeyEditTarget target)
		{
			// Both Result and BackupResult receive the same Hotkey value.
			target.Result = this.SourceItem.Hotkey;
			target.BackupResult = this.SourceItem.Hotkey;
		}
	}

	private sealed partial class CheatFilter2
	{
		/// <summary>
		/// These static delegate slots have signatures that match the instance methods below, and
		/// Instance is a single shared object.
		/// </summary>
		public static Func<ToggleItem, bool> ActionItemVisibilityCheck;
		public static Func<FormField, bool> OptionItemVisibilityCheck;
		public static Func<DistributionPlatform, bool> PlatformIsSteam;
		public static Func<DistributionPlatform, bool> PlatformIsUbisoft;
		public static Func<DistributionPlatform, bool> PlatformIsRockstar;
		public static Func<DistributionPlatform, bool> PlatformIsEAPlay;
		public static Func<DistributionPlatform, bool> PlatformIsXbox;
		public static Func<DistributionPlatform, bool> PlatformIsEpic;
		public static Func<DistributionPlatform, bool> PlatformIsGog;
		public static Func<ToggleItem, bool> ActionItemAvailabilityCheck;
		public static Action<object> OpenCommandHandler;
		public static Action<object> ClearLogHandler;
		public static Func<ToggleItem, bool> ActionItemVisibleCheck;
		public static Action<ToggleItem> ActionItemRunHandler;
		public static Action<ToggleItem> ActionItemApplyHandler;
		public static Func<ToggleItem, bool> ActionItemFilter;
		public static Func<FormField, bool> OptionItemFilter;
		public static Func<string, bool> StringFilterA;
		public static Func<string, bool> StringFilterB;
		public static Func<ToggleItem, bool> ActionItemFilterB;
		public static Func<FormField, bool> OptionItemFilterB;
		public static Func<ToggleItem, bool> ActionItemFilterC;
		public static Func<FormField, bool> OptionItemFilterC;
		public static Func<ToggleItem, bool> ActionItemFilterD;
		public static Func<FormField, bool> OptionItemFilterD;
		public static Func<ToggleItem, bool> ActionItemFilterE;
		public static Func<ToggleItem, bool> ActionItemFilterF;
		public static Func<FormField, bool> OptionItemFilterE;
		public static Func<ConfigData, bool> TrainerSourceFilter;
		public static Func<ToggleItem, string> ActionItemLabel;
		public static Func<FormField, string> OptionItemLabel;
		public static Action ResetAction;

		public static readonly CheatFilter2 Instance = new CheatFilter2();

		internal bool IsActionItemAvailable(ToggleItem item)
		{
			// Several predicates below repeat this test; an item must have both flags set.
			return item.IsVisible && item.IsAvailable;
		}

		internal bool IsOptionItemAvailable(FormField field)
		{
			return field.IsVisible && field.IsAvailable;
		}

		internal bool IsSteam(DistributionPlatform platform)
		{
			return platform == DistributionPlatform.Steam;
		}

		internal bool IsUbisoftPlatform(DistributionPlatform platform)
		{
			// Covers both UbisoftConnect and UbisoftPlus.
			return platform == DistributionPlatform.UbisoftConnect || platform == DistributionPlatform.UbisoftPlus;
		}

		internal bool IsRockstarLauncher(DistributionPlatform platform)
		{
			return platform == DistributionPlatform.RockstarLauncher;
		}

		internal bool IsEAPlay(DistributionPlatform platform)
		{
			return platform == DistributionPlatform.EAPlay;
		}

		internal bool IsWindowsStoreOrXbox(DistributionPlatform platform)
		{
			// WindowsStore and XboxGamePass count as one match.
			return platform == DistributionPlatform.WindowsStore || platform == DistributionPlatform.XboxGamePass;
		}

		internal bool IsEpic(DistributionPlatform platform)
		{
			return platform == DistributionPlatform.Epic;
		}

		internal bool IsGog(DistributionPlatform platform)
		{
			return platform == DistributionPlatform.Gog;
		}

		internal bool IsActionItemInactive(ToggleItem item)
		{
			return !item.IsActive;
		}

		internal void OpenLogFolder(object parameter)
		{
			// Ignores parameter and runs whatever command CreateCopyEntriesCommand returns,
			// passing null.
			Logger.CreateCopyEntriesCommand().Execute(null);
		}

		internal void ClearLog(object parameter)
		{
			Logger.ClearLogCommand.Execute(null);
		}

		internal bool IsActionItemUsable(ToggleItem item)
		{
			return item.IsVisible && item.IsAvailable;
		}

		internal bool IsActionItemReady(ToggleItem item)
		{
			return item.IsVisible && item.IsAvailable;
		}

		internal bool IsOptionItemReady(FormField field)
		{
			return field.IsVisible && field.IsAvailable;
		}

		internal bool StartsWithTrainerTag(string text)
		{
			// string.StartsWith(string) compares using the current culture, unlike the ordinal
			// searches in LaunchGame, and a null text throws.
			return text.StartsWith(ResourceStringTable.GetString(104995326));
		}

		internal bool StartsWithFileTag(string text)
		{
			return text.StartsWith(ResourceStringTable.GetString(105014665));
		}

		internal bool IsActionItemVisible(ToggleItem item)
		{
			return item.IsVisible;
		}

		internal bool IsTextboxOptionVisible(FormField field)
		{
			// Checks visibility and the Textbox display type only; IsTextboxOptionAvailable also
			// requires IsAvailable.
			return field.IsVisible && field.DisplayType == EditorOptionDisplayType.Textbox;
		}

		internal bool IsActionItemPresent(ToggleItem item)
		{
			return item.IsVisible && item.IsAvailable;
		}

		internal bool IsTextboxOptionAvailable(FormField field)
		{
			return field.IsVisible && field.IsAvailable && field.DisplayType == EditorOptionDisplayType.Textbox;
		}
	}
}

/*
 * The trainer's state half: loading a trainer of the profile, activation, the game process and its
 * window, hotkeys from the keyboard hook and from a controller, the timers, and the commands.
 */
public sealed partial class TrainerViewModel
{
	private const uint EVENT_SYSTEM_FOREGROUND = 3;
	private const uint WINEVENT_OUTOFCONTEXT = 0;

	/// <summary>The window in front when the foreground WinEvent hook was set, then as the hook last reported it.</summary>
	private static nint foregroundWindow;

	public Visibility CanNotifyOnTrainerUpdate
	{
		get => canNotifyVisibility;
		set
		{
			if (value == canNotifyVisibility) return;
			canNotifyVisibility = value;
			OnPropertyChanged(nameof(CanNotifyOnTrainerUpdate));
		}
	}

	public TrainerSettings TrainerSettings => settings;

	public RelayCommand LaunchGameCommand => new(StartGameProcess, _ => !string.IsNullOrEmpty(TrainerSettings.GamePath));
	public RelayCommand ResetHotkeys => new(ResetHotkeysToDefault, null);
	public RelayCommand ResetHotkeysCommand => new(ConfirmResetHotkeys, null);

	/// <summary>
	/// Makes the profile's trainer at index the selected one; the first load also starts the key
	/// watch and the timers.
	/// </summary>
	public void LoadTrainerAt(int index)
	{
		Trainer = Context.Trainers[index];
		HasSpecialInstructions = !string.IsNullOrEmpty(options?.Instructions);
		OnPropertyChanged(nameof(Trainer));
		OnPropertyChanged(nameof(TrainerIsFavorite));
		OnPropertyChanged(nameof(IsAvailable));
		RaiseTrainerPropertiesChanged();
		if (!isInitialized)
		{
			isInitialized = true;
			BeginScanning();
			hotkeyTimer.Start();
			syncTimer.Start();
		}

		// Lights this trainer's hotkeys on an RGB keyboard in the KeyboardRGB colours, and each key
		// again when its cheat is switched or its hotkey changes.
		foreach (ToggleItem cheat in Trainer.Cheats)
		{
			TrainerHotkeys.ApplyCheat(cheat);
			cheat.PropertyChanged -= RepaintCheat;
			cheat.PropertyChanged += RepaintCheat;
		}
		TrainerHotkeys.Refresh();
		UpdatePage();
	}

	private void RepaintCheat(object sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(ToggleItem.IsActive) && e.PropertyName != nameof(ToggleItem.Hotkey)) return;
		TrainerHotkeys.ApplyCheat((ToggleItem)sender);
		TrainerHotkeys.Refresh();
	}

	private void RaiseTrainerPropertiesChanged()
	{
		OnPropertyChanged(nameof(XxsColums));
		OnPropertyChanged(nameof(XxsColumsEditor));
	}

	private void RefreshViewModeAsync()
	{
		UpdatePage();
	}

	private void AddFavoriteAsync()
	{
		UserSettings.AppSettings.FavoriteTrainers.Add(new TrainerEntry(Trainer.GetSeed(), Trainer.Distributions, Trainer.Name, false, null, -1));
		OnPropertyChanged(nameof(TrainerIsFavorite));
		UserSettings.SaveSettings();
	}

	private async Task LoadBoardsAsync()
	{
		List<ForumTopic> posts = await TrainerServer.GetLatestBoardPostsAsync(Trainer.GetGameId());
		boardPostItems.Clear();
		foreach (ForumTopic post in posts)
		{
			boardPostItems.Add(post);
		}
	}

	/// <summary>
	/// Waits until a process named by one of the trainer's tags runs, then attaches the process
	/// analyzer to it, keeps its handle and main window, and watches which window is in front. Ends
	/// early when the view model shuts down.
	/// </summary>
	private async Task AttachGameAsync()
	{
		Process game = null;
		while (game == null && !isShuttingDown)
		{
			game = FindGameProcess();
			if (game == null)
			{
				await Task.Delay(1000);
			}
		}
		if (game == null) return;

		ProcessAnalyzer.Instance.Attach(game);
		try
		{
			processHandle = game.Handle;
			// With savegame protection on, the game's saves are backed up while it runs, unless the
			// title is on the ignore list; the backup follows the launcher's id of the title.
			int titleId = Trainer.GetGameId();
			if (UserSettings.AppSettings.EnableSavegameProtection && !UserSettings.AppSettings.SavegameProtectionIgnoreList.Contains(titleId))
			{
				Savegame.StartBackupForGame(SessionState.AllGamesList.FirstOrDefault(t => t.Titleid == titleId)?.Ubisoftid ?? 0, null, Path.GetDirectoryName(game.MainModule.FileName));
			}
		}
		catch (Win32Exception ex)
		{
			// A game that runs elevated refuses the handle; the trainer then stays inactive.
			Logger.LogWarning(ex.Message);
		}
		gameWindowHandle = game.MainWindowHandle;
		if (!isHookInstalled)
		{
			isHookInstalled = true;
			HookRegistry.SetWinEventHook(EVENT_SYSTEM_FOREGROUND, EVENT_SYSTEM_FOREGROUND, IntPtr.Zero, inputHook, 0, 0, WINEVENT_OUTOFCONTEXT);
			foregroundWindow = NativeMethods.GetForegroundWindow();
		}
	}

	private Process FindGameProcess()
	{
		foreach (string tag in Trainer.GetTags())
		{
			Process process = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(tag)).FirstOrDefault();
			if (process != null) return process;
		}
		return null;
	}

	private static void HandleGameWindowEvent(IntPtr hWinEventHook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
	{
		if (eventType == EVENT_SYSTEM_FOREGROUND)
		{
			foregroundWindow = hwnd;
		}
	}

	/// <summary>
	/// Activation when the game already runs. A nonzero mode activates quietly, without the
	/// activated notification.
	/// </summary>
	private async Task HandleKeyUpAsync(uint mode)
	{
		TrainerIsActivating = true;
		await AttachGameAsync();
		activeKey = Trainer.GetSeed().ToString();
		TrainerIsActivated = processHandle != IntPtr.Zero;
		TrainerIsActivating = false;
		if (TrainerIsActivated && mode == 0)
		{
			EventNotifier.SystemNotification(EventNotifier.NativeHandle.TrainerActivated, false);
		}
	}

	/// <summary>Activation after this program launched the game: once its window is up.</summary>
	private async Task HandleKeyDownAsync(uint mode)
	{
		await AttachGameAsync();
		while (gameWindowHandle == IntPtr.Zero && IsGameRunning)
		{
			await Task.Delay(500);
			gameWindowHandle = FindGameProcess()?.MainWindowHandle ?? IntPtr.Zero;
		}
		await HandleKeyUpAsync(mode);
	}

	/// <summary>
	/// A key from the hook, unless trainer hotkeys are disabled in the settings and, with the focus
	/// setting on, only while the game or this program is in front: the mute hotkey mutes or
	/// unmutes; while not muted, the activate hotkey activates the trainer, and once it is active
	/// a key switches the visible, available cheats whose hotkey it is.
	/// </summary>
	private void HandleKeyboardHotkeys(object sender, KeyEventInfo e)
	{
		UserSettings settings = UserSettings.AppSettings;
		if (Trainer == null || settings.DisableAllTrainerHotkeys || settings.TrainerHotkeysAreDisabled) return;
		// The modifiers held with the key, read now: while the game has the focus, this program's own
		// keyboard state (Keyboard.Modifiers) is not kept up to date.
		ModifierKeys held = HeldModifiers();
		Application.Current.Dispatcher.BeginInvoke(new Action(() =>
		{
			if (settings.DisableTrainerHotkeysWhenGameIsntFocused && gameWindowHandle != IntPtr.Zero && foregroundWindow != gameWindowHandle && !Application.Current.MainWindow.IsActive) return;
			if (IsHotkey(settings.MuteTrainerHotkey, e.Key, held))
			{
				HotkeysMuted = !HotkeysMuted;
				return;
			}
			if (HotkeysMuted) return;
			if (!TrainerIsActivated)
			{
				RelayCommand activate = ActivateTrainerCommand;
				if (IsHotkey(settings.ActivateTrainerHotkey, e.Key, held) && activate.CanExecute(null)) activate.Execute(null);
				return;
			}
			InputMode = InputModeKind.Keyboard;
			foreach (ToggleItem cheat in Trainer.Cheats.Where(CheatFilter2.Instance.IsActionItemAvailable))
			{
				if (IsHotkey(cheat.Hotkey, e.Key, held))
				{
					cheat.IsActive = !cheat.IsActive;
					selectedCheat = cheat;
				}
			}
		}));
	}

	/// <summary>A button held on the controller switches the screen to controller input.</summary>
	private void HandleControllerHotkeys(object sender, ElapsedEventArgs e)
	{
		if (controllerInput.GetButtons() == 0) return;
		Application.Current?.Dispatcher.BeginInvoke(new Action(() => InputMode = InputModeKind.Controller));
	}

	/// <summary>Keeps the game's window handle once the game shows its main window.</summary>
	private void OnHotkeyTimerElapsed(object sender, ElapsedEventArgs e)
	{
		if (gameWindowHandle != IntPtr.Zero || !IsGameRunning) return;
		gameWindowHandle = FindGameProcess()?.MainWindowHandle ?? IntPtr.Zero;
	}

	/// <summary>Lets the commands read their can-execute state again as the game state changes.</summary>
	private void OnPollTimerElapsed(object sender, ElapsedEventArgs e)
	{
		Application.Current?.Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));
	}

	/// <summary>While the game runs, takes its path for launching when none is set.</summary>
	private void OnUpdateTimerElapsed(object sender, ElapsedEventArgs e)
	{
		if (Trainer == null || !IsGameRunning || !string.IsNullOrEmpty(TrainerSettings.GamePath)) return;
		try
		{
			TrainerSettings.GamePath = FindGameProcess()?.MainModule?.FileName;
		}
		catch (Win32Exception)
		{
		}
	}

	/// <summary>Lets the user pick the game's executable among files named by the trainer's tags.</summary>
	private bool TrySetGamePathFromEntries()
	{
		string[] tags = Trainer.GetTags();
		if (tags.Length == 0) return false;
		var dialog = new Microsoft.Win32.OpenFileDialog { Filter = string.Join(";", tags) + "|" + string.Join(";", tags) };
		if (dialog.ShowDialog() != true) return false;
		TrainerSettings.GamePath = dialog.FileName;
		return true;
	}

	private void StartGameProcess(object parameter)
	{
		try
		{
			Process.Start(new ProcessStartInfo(TrainerSettings.GamePath)
			{
				UseShellExecute = true,
				WorkingDirectory = Path.GetDirectoryName(TrainerSettings.GamePath)
			});
		}
		catch (Win32Exception ex)
		{
			ErrorReporter.ShowError(ex.Message, string.Empty);
		}
	}

	/// <summary>
	/// The activate button: runs the launch. When the script entry will be moved aside for pending
	/// changes, it is put back when the game exits.
	/// </summary>
	private void ClearPendingState(object parameter)
	{
		restoreLorOnExit = Trainer.hasPendingChanges;
		LaunchGame(0);
	}

	private bool CanActivateTrainer(object parameter)
	{
		return Trainer != null && !TrainerIsActivating && !TrainerIsActivated;
	}

	private async void ShowReadme(object parameter)
	{
		await ConverterLoaders.TryGetValueAsync(options?.Instructions ?? string.Empty, DialogChoice.Ok, null);
	}

	private void ShowEditor(object parameter)
	{
		SelectedTrainerPage = TrainerPage.Editor;
	}

	private void ToggleAttachmentsNotice(object parameter)
	{
		HasAttachmentsOrSpecialInstructions = !HasAttachmentsOrSpecialInstructions;
	}

	private void ResetHotkeysToDefault(object parameter)
	{
		// The keys given up go back to the unused colour before the defaults are painted.
		foreach (ToggleItem cheat in Trainer.Cheats)
		{
			TrainerHotkeys.ClearKey(cheat.Hotkey);
		}
		foreach (ToggleItem cheat in Trainer.Cheats)
		{
			cheat.Hotkey = cheat.DefaultHotkey;
		}
	}
}
