/*
 * Runs the selected entry's embedded script. It then either hands a mode to the key-up handler, or
 * launches the game and polls until it is running, and notifies the user if that fails. UpdatePage
 * swaps two overlay content slots to resources chosen by view mode, hiding the matching panel
 * during each swap. The nested classes hold small per-item helpers: a case-insensitive match
 * against the held game, a hotkey copier, and CheatFilter2. CheatFilter2's static delegate slots
 * match the shapes of its checks on visibility, availability, store platform and text prefixes.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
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
		// Launching needs the pfp flag and a game path; the || short-circuits, so
		// TrySetGamePathFromEntries runs only when GamePath is null or empty.
		if (ActiveViewLocator.GetViewDataContext().MobileVM2.pfp && (!string.IsNullOrEmpty(this.TrainerSettings.GamePath) || this.TrySetGamePathFromEntries()))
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
		public NativeMethods2.CheatData Game;

		internal bool MatchesName(string name)
		{
			// Ordinal, case-insensitive equality, so culture settings do not change the result.
			return this.Game.ExeFile.Equals(name, StringComparison.OrdinalIgnoreCase);
		}
	}

	private sealed class HotkeyBinder
	{
		public ToggleItem SourceItem;

		internal void CopyHotkey(dje_zVUT8AQVQH75U33LEEQXSMSSGX85U5D88S9DKKXQN9FZKMTTVGX97D_ejd target)
		{
			// Both Result and ajqb receive the same Hotkey value.
			target.Result = this.SourceItem.Hotkey;
			target.ajqb = this.SourceItem.Hotkey;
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
			return field.IsVisible && field.DisplayType == dje_z45GDSRACPA7Y3ALRHCT2UE8QZ6KUT4C5EA966CSBUGAT7SNB2QTC2_ejd.Textbox;
		}

		internal bool IsActionItemPresent(ToggleItem item)
		{
			return item.IsVisible && item.IsAvailable;
		}

		internal bool IsTextboxOptionAvailable(FormField field)
		{
			return field.IsVisible && field.IsAvailable && field.DisplayType == dje_z45GDSRACPA7Y3ALRHCT2UE8QZ6KUT4C5EA966CSBUGAT7SNB2QTC2_ejd.Textbox;
		}
	}
}
