/*
 * Backs the trainer screen: the constructor builds the profile's trainers, picks one by the user's
 * saved store choice and starts the timers that drive the rest. A one-second dispatcher tick reads
 * NumLock, starts or stops controller polling as a controller appears or vanishes, and scans the
 * process list for the selected trainer's executable tags. When a running game disappears and its
 * process has exited, the tick resets activation state, unmutes hotkeys and starts a new attach.
 * The remaining properties are change-notifying state for bindings, several of which read or write
 * the shared user settings, plus commands created on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Linq;
using App;

public sealed partial class TrainerViewModel : ViewModelBase
{
    private TrainerViewModel2 currentTrainer;
    internal readonly TrainerProfile Context;
    public TrainerPage2 OverlayHost;
    internal readonly GameInfo? options;
    private bool restoreLorOnExit;
    private BitmapSource bigGameCoverImage;
    private bool bigCoverLoaded;
    internal int pendingCount;
    private bool isPageChanging;
    private TrainerPage selectedPage;
    private InputModeKind inputModeValue;
    private bool hotkeysMutedValue;
    private bool numLockOn;
    private bool gameRunning;
    private bool trainerActivating;
    private bool trainerActivated;
    private bool hasSpecialInstructions;
    private bool hasAttachmentsFlag;
    private bool hasAttachmentsOrInstructions;
    private bool isInitialized;
    private static volatile bool isHookInstalled;
    private ToggleItem selectedCheat;
    private NamedPipeServerStream commandPipe;
    private NamedPipeServerStream notifyPipe;
    private static string activeKey;
    private static long lastUpdateTicks;
    private static long cheatsFileId;
    private static long elapsedTicks;
    private volatile bool isShuttingDown;
    private int retryCount;
    private bool isLoaded;
    private ScanSession activeScan;
    private readonly PlatformLoader controllerInput;
    private List<XElement>? attachmentElements;
    private bool isBusy;
    private Visibility canNotifyVisibility;

    /// <summary>
    /// Raised on the dispatcher thread, so OnPollTick can touch bound properties directly; the
    /// System.Timers timers below raise Elapsed on pool threads instead.
    /// </summary>
    private readonly DispatcherTimer tickTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
    private readonly System.Timers.Timer statusTimer = new System.Timers.Timer(250);

    /// <summary>
    /// Handle of the window created by the game process.
    /// </summary>
    internal nint gameWindowHandle = IntPtr.Zero;

    /// <summary>
    /// Process handle of the game process.
    /// </summary>
    private nint processHandle = IntPtr.Zero;

    /// <summary>
    /// Starts with a new manager; the Savegame setter is private and nothing shown replaces it.
    /// </summary>
    private SavegameBackupManager savegameState = new SavegameBackupManager();
    private readonly ObservableCollection<AttachmentViewModel> externalFileItems = new();
    private readonly ObservableCollection<ForumTopic> boardPostItems = new();
    /// <summary>
    /// The cover starts as the shared enabled icon until another image is assigned.
    /// </summary>
    private BitmapSource gameCoverImage = SessionState.EnabledIcon;
    /// <summary>
    /// Seeded from the saved view mode, which ListViewEnabled writes back on every accepted change.
    /// </summary>
    private TrainerViewMode listViewMode = UserSettings.AppSettings.TrainerViewMode;
    private bool showTopSwitchMenu = true;
    private bool trainerPageCollapsed = true;
    private int defaultRetryLimit = 10;
    public readonly System.Timers.Timer hotkeyTimer = new System.Timers.Timer(250);
    private readonly List<XElement> extraElements = new();
    private readonly System.Timers.Timer controllerTimer = new System.Timers.Timer(250);
    private readonly TrainerSettings settings = new TrainerSettings();

    public TrainerViewModel(TrainerProfile dist, GameInfo? trainerData)
    {
        // Trainers must be built before the count and distribution checks below read them.
        dist.BuildTrainers();
        options = trainerData;
        // The notify-on-update option is shown only when game info was supplied.
        CanNotifyOnTrainerUpdate = options != null
            ? Visibility.Visible
            : Visibility.Collapsed;
        Context = dist;
        tickTimer.Tick += OnPollTick;
        tickTimer.Start();
        if (dist.Trainers.Count == 1)
        {
            LoadTrainerAt(0);
        }
        else
        {
            // With several trainers, selection needs a saved store choice for this seed; without
            // one, Trainer stays null and OnPollTick skips the process scan.
            if (UserSettings.AppSettings.TrainerListDistributionChoice.TryGetValue(Context.Seed, out DistributionPlatform userChoice))
            {
                bool allAreSame = false;
                // Selection runs only once some trainer's distribution list differs from the first
                // one's; when every list matches, none is loaded here.
                for (int i = 1; i < dist.Trainers.Count; i++)
                {
                    if (!dist.Trainers[i].Distributions.SequenceEqual(dist.Trainers[0].Distributions))
                    {
                        int selectionIndex = -1;
                        // Looks for exactly one trainer offering the chosen store. Example with
                        // choice Epic: A{Steam}, B{Epic} yields index 1 and loads B;
                        // A{Steam,Epic}, B{Epic} finds two matches, resets to -1 and loads
                        // nothing.
                        for (int j = 0; j < dist.Trainers.Count; j++)
                        {
                            if (dist.Trainers[j].Distributions.Contains(userChoice))
                            {
                                if (selectionIndex != -1)
                                {
                                    selectionIndex = -1;
                                    break;
                                }

                                selectionIndex = j;
                            }
                        }

                        if (selectionIndex != -1)
                        {
                            allAreSame = true;
                            LoadTrainerAt(selectionIndex);
                        }
                    }

                    // After a successful load the outer loop stops; after a failed search it moves
                    // to the next differing trainer, and the same search gives the same result.
                    if (allAreSame) break;
                }
            }
        }

        // Written to the field, so no change notification is raised during construction.
        hotkeysMutedValue = UserSettings.AppSettings.HotkeysMutedAtStart;
        hotkeyTimer.Elapsed += OnHotkeyTimerElapsed;
        controllerInput = new PlatformLoader(ControllerIndex.One);
        // Controller hotkeys are read only while controllerTimer runs, which OnPollTick switches
        // on when a controller probe succeeds.
        controllerTimer.Elapsed += HandleControllerHotkeys;
        statusTimer.Elapsed += OnPollTimerElapsed;
        statusTimer.Start();
        // syncTimer is static and shared by all instances; each constructed view model adds its
        // own handler.
        syncTimer.Elapsed += OnUpdateTimerElapsed;
        // XxsColums and XxsColumsEditor depend on the window size, so resizing has to re-raise
        // trainer-related property notifications.
        ActiveViewLocator.MainWindow.SizeChanged += OnMainWindowSizeChanged;
        // The page opens on the tab the user had open last.
        SelectedTrainerPage = (TrainerPage)UserSettings.AppSettings.TrainerPageTabSelectedIndex;
    }

    private static readonly HookRegistry.InputHook inputHook = new HookRegistry.InputHook(HandleGameWindowEvent);
    private static readonly System.Timers.Timer syncTimer = new System.Timers.Timer(TimeSpan.FromSeconds(5).TotalMilliseconds);

    /// <summary>
    /// The selected trainer by the user.
    /// </summary>
    public TrainerViewModel2 Trainer
    {
        get => currentTrainer;
        private set => currentTrainer = value;
    }

    public SavegameBackupManager Savegame
    {
        get => savegameState;
        private set => savegameState = value;
    }

    public ObservableCollection<AttachmentViewModel> ExternalFiles => externalFileItems;

    public ObservableCollection<ForumTopic> LatestBoardPosts => boardPostItems;

    private void OnMainWindowSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Invoke is synchronous, so the resize handler waits until the notifications have been
        // raised.
        Application.Current.Dispatcher.Invoke(RaiseTrainerPropertiesChanged);
    }

    public void BeginScanning()
    {
        // Hidden trainers get their own scan session as the hotkey trigger; others attach to the
        // shared process monitor. Both paths need a non-null Trainer, and each call adds another
        // subscription.
        if (Trainer.IsHidden())
        {
            activeScan = new ScanSession();
            activeScan.StateChanged += HandleKeyboardHotkeys;
            activeScan.Start();
            return;
        }

        ActiveViewLocator.GetViewDataContext().ProcessMonitor.StateChanged += HandleKeyboardHotkeys;
    }

    internal void OnPollTick(object? sender, EventArgs e)
    {
        NumLockStatus = Keyboard.IsKeyToggled(Key.NumLock);

        // A null controllerInput makes this comparison false, so it takes the else branch and
        // counts as a controller being present.
        if (controllerInput?.Probe() == false)
        {
            // Logs and warns only on the transition from polling to not polling, so a missing
            // controller is reported once, not every second.
            if (controllerTimer.Enabled)
            {
                controllerTimer.Stop();
                Logger.LogInfo(ResourceStringTable.GetString(104993478));
                if (UserSettings.AppSettings.ShowControllerNotifications)
                {
                    ErrorReporter.ShowWarning(ResourceStringTable.GetString(104993478), string.Empty);
                }
            }
        }
        else if (!controllerTimer.Enabled)
        {
            Logger.LogVerbose(ResourceStringTable.GetString(104993504));
            if (UserSettings.AppSettings.ShowControllerNotifications)
            {
                ErrorReporter.ShowInfo(ResourceStringTable.GetString(104993504), string.Empty);
            }

            controllerTimer.Start();
        }

        if (Trainer == null) return;

        // Check running
        nint snapshot = NativeMethods2.CreateToolhelp32Snapshot(NativeMethods2.SnapshotFlags.Process, 0);
        // The snapshot handle is closed on every path after this point, including when the first
        // entry can't be read.
        if (HandleUtilities.IsInvalid(snapshot)) return;

        var entry = new NativeMethods2.ProcessEntry32 { Size = Marshal.SizeOf(typeof(NativeMethods2.ProcessEntry32)) };
        if (!NativeMethods2.Process32First(snapshot, ref entry))
        {
            HandleUtilities.Release(snapshot);
            return;
        }

        bool isFound = false;
        do
        {
            // Each process image name is compared with Equals against the trainer's tags; the scan
            // stops at the first match.
            if (Trainer.GetTags().Any(x => x.Equals(entry.ExeFile)))
            {
                isFound = true;
                break;
            }
        } while (NativeMethods2.Process32Next(snapshot, ref entry));

        HandleUtilities.Release(snapshot);

        // Compares against the previous IsGameRunning value, which is why the property is updated
        // only after this block.
        if (IsGameRunning && !isFound)
        {
            ProcessInfo2? targetProcess = ProcessAnalyzer.Instance.TargetProcess;
            // Reset happens only when the tracked process has really exited; a missed name in one
            // snapshot alone does not reset.
            if (targetProcess?.NativeProcess?.HasExited == true)
            {
                if (ProcessAnalyzer.Instance.Modules?.IsActive ?? false)
                {
                    hotkeyTimer.Stop();
                }

                ResetTrainerState();
                // The attach task is not awaited, so the tick returns immediately and any failure
                // stays inside that task.
                _ = AttachGameAsync();

                HotkeysMuted = false;
            }
        }
        IsGameRunning = isFound;
    }

    private void ResetTrainerState()
    {
        ProcessAnalyzer.Instance.DisposeComponents();
        Savegame.StopBackup();
        if (restoreLorOnExit)
        {
            // When restoreLorOnExit is set, the secondary entry is copied back into the primary
            // one before activation is cleared.
            Trainer.primaryEntry = Trainer.secondaryEntry;
        }

        activeKey = string.Empty;
        // Goes through the property so bindings see the trainer as no longer activated.
        TrainerIsActivated = false;
    }

    /// <summary>
    /// Calculates the numbers of columns so no excessive empty space is left.
    /// </summary>
    public int XxsColums
    {
        get
        {
            if (Trainer == null) return 1;
            // Two columns are used only when more than 11 available cheats exist and height is at
            // most width minus 290. Example: 1200 wide by 800 high gives 800 > 910 false, so 2;
            // 900 by 800 gives 800 > 610 true, so 1.
            if (Trainer.Cheats.Count(CheatFilter2.Instance.IsActionItemAvailable) <= 11) return 1;
            if (!(ActiveViewLocator.MainWindow.ActualHeight > ActiveViewLocator.MainWindow.ActualWidth - 290)) return 2;
            return 1;
        }
    }
    
    public int XxsColumsEditor
    {
        get
        {
            if (Trainer == null) return 1;
            // Same rule as XxsColums, counting editor items that pass the option filter.
            if (Trainer.EditorItems.Count(CheatFilter2.Instance.IsOptionItemAvailable) <= 11) return 1;
            if (!(ActiveViewLocator.MainWindow.ActualHeight > ActiveViewLocator.MainWindow.ActualWidth - 290)) return 2;
            return 1;
        }
    }

    /// <summary>
    /// Reads Trainer without a null check, so it throws while no trainer is selected.
    /// </summary>
    public bool IsAvailable => !Trainer.IsCompact();

    public BitmapSource GameCover
    {
        get => gameCoverImage;
        private set => gameCoverImage = value;
    }

    public BitmapSource BigGameCover
    {
        get => bigGameCoverImage;
        private set => bigGameCoverImage = value;
    }

    public bool HasBigGameCover
    {
        get => bigCoverLoaded;
        private set => bigCoverLoaded = value;
    }

    /// <summary>
    /// The currently selected <see cref="TrainerPage"/>, kept in the settings for the next page.
    /// </summary>
    public TrainerPage SelectedTrainerPage
    {
        get => selectedPage;
        set
        {
            // The flag ignores nested sets made while the notification below is being handled,
            // such as a binding writing back.
            if (isPageChanging || value == selectedPage) return;

            isPageChanging = true;
            selectedPage = value;
            UserSettings.AppSettings.TrainerPageTabSelectedIndex = (int)value;
            if (value == TrainerPage.Boards)
            {
                // The boards load is started without awaiting, so the page switches before posts
                // arrive.
                _ = LoadBoardsAsync();
            }

            // The top trainer switch menu is visible only on the Plugins and Editor pages.
            ShowTopTrainerSwitchMenu = value is TrainerPage.Plugins or TrainerPage.Editor;
            OnPropertyChanged(nameof(SelectedTrainerPage));
            isPageChanging = false;
        }
    }

    /// <summary>
    /// Gets the input mode (controller or keyboard).
    /// </summary>
    public InputModeKind InputMode
    {
        get => inputModeValue;
        set
        {
            // Changes are dropped while the overlay is hidden; OverlayHost must be assigned before
            // this setter runs or it throws.
            if (value == inputModeValue || !OverlayHost.IsVisible) return;
            inputModeValue = value;
            OnPropertyChanged(nameof(InputMode));
        }
    }

    /// <summary>
    /// Gets or sets the view mode for the Cheat List.
    /// <remarks>When setting this value, the saved trainer view mode is updated</remarks>
    /// </summary>
    public TrainerViewMode ListViewEnabled
    {
        get => listViewMode;
        set
        {
            // Accepted changes update the in-memory setting and then start a view refresh that is
            // not awaited.
            if (value == listViewMode || !OverlayHost.IsVisible) return;
            listViewMode = value;
            UserSettings.AppSettings.TrainerViewMode = value;
            OnPropertyChanged(nameof(ListViewEnabled));
            RefreshViewModeAsync();
        }
    }

    /// <summary>
    /// Gets or sets whether hotkeys are muted.
    /// </summary>
    public bool HotkeysMuted
    {
        get => hotkeysMutedValue;
        set
        {
            if (value == hotkeysMutedValue) return;
            hotkeysMutedValue = value;
            OnPropertyChanged(nameof(HotkeysMuted));
        }
    }

    /// <summary>
    /// Gets or sets whether NumLock is enabled.
    /// </summary>
    public bool NumLockStatus
    {
        get => numLockOn;
        set
        {
            if (value == numLockOn) return;
            numLockOn = value;
            OnPropertyChanged(nameof(NumLockStatus));
        }
    }

    /// <summary>
    /// Gets or sets whether the host game is running.
    /// </summary>
    public bool IsGameRunning
    {
        get => gameRunning;
        set
        {
            if (value == gameRunning) return;
            gameRunning = value;
            OnPropertyChanged(nameof(IsGameRunning));
        }
    }

    /// <summary>
    /// Gets or sets whether the trainer is currently being activated.
    /// </summary>
    public bool TrainerIsActivating
    {
        get => trainerActivating;
        set
        {
            if (value == trainerActivating) return;
            trainerActivating = value;
            OnPropertyChanged(nameof(TrainerIsActivating));
        }
    }

    /// <summary>
    /// Determines whether the dropdown menu on top of the screen is shown.
    /// </summary>
    public bool ShowTopTrainerSwitchMenu
    {
        get => showTopSwitchMenu;
        set
        {
            if (value == showTopSwitchMenu) return;
            showTopSwitchMenu = value;
            OnPropertyChanged(nameof(ShowTopTrainerSwitchMenu));
        }
    }

    /// <summary>
    /// Determines whether the Trainer Page View is Collapsed.
    /// </summary>
    public bool IsTrainerPageViewCollapsed
    {
        get => trainerPageCollapsed;
        set
        {
            if (value == trainerPageCollapsed) return;
            trainerPageCollapsed = value;
            OnPropertyChanged(nameof(IsTrainerPageViewCollapsed));
        }
    }

    /// <summary>
    /// Determines whether the trainer is favorited.
    /// </summary>
    public bool TrainerIsFavorite
    {
        // Membership depends on TrainerEntry equality for an entry built from the trainer's seed
        // and distributions with fixed remaining fields; Remove below builds the same entry.
        get => UserSettings.AppSettings.FavoriteTrainers.Contains(new TrainerEntry(Trainer.GetSeed(), Trainer.Distributions, string.Empty, false, null, -1));
        set
        {
            if (value == TrainerIsFavorite) return;
            if (value)
            {
                // Adding is delegated to AddFavoriteAsync without notification or saving here;
                // only the remove path raises the change and saves settings.
                AddFavoriteAsync();
                return;
            }

            UserSettings.AppSettings.FavoriteTrainers.Remove(new TrainerEntry(Trainer.GetSeed(), Trainer.Distributions, string.Empty, false, null, -1));
            OnPropertyChanged(nameof(TrainerIsFavorite));
            UserSettings.SaveSettings();
        }
    }

    /// <summary>
    /// Determines whether if the trainer is activated.
    /// </summary>
    public bool TrainerIsActivated
    {
        get => trainerActivated;
        set
        {
            if (value == trainerActivated) return;
            trainerActivated = value;
            OnPropertyChanged(nameof(TrainerIsActivated));
        }
    }

    /// <summary>
    /// Determines whether if the trainer has special instructions.
    /// </summary>
    public bool HasSpecialInstructions
    {
        get => hasSpecialInstructions;
        set
        {
            if (value == hasSpecialInstructions) return;
            hasSpecialInstructions = value;
            if (value)
            {
                // Setting true raises the combined flag unless the notice was hidden before;
                // setting false never clears it.
                if (!TrainerSettings.HideNotesOrAttachmentsNotice)
                HasAttachmentsOrSpecialInstructions = true;
            }
            OnPropertyChanged(nameof(HasSpecialInstructions));
        }
    }

    /// <summary>
    /// Determines whether if the trainer has attachments.
    /// </summary>
    public bool HasAttachments
    {
        get => hasAttachmentsFlag;
        set
        {
            if (value == hasAttachmentsFlag) return;
            hasAttachmentsFlag = value;
            if (value)
            {
                // Same rule as HasSpecialInstructions: only a true value can raise the combined
                // notice flag.
                if (!TrainerSettings.HideNotesOrAttachmentsNotice)
                HasAttachmentsOrSpecialInstructions = true;
            }
            OnPropertyChanged(nameof(HasAttachments));
        }
    }

    /// <summary>
    /// Determines whether if the trainer has attachments or special instructions.
    /// </summary>
    public bool HasAttachmentsOrSpecialInstructions
    {
        get => hasAttachmentsOrInstructions;
        set
        {
            if (value == hasAttachmentsOrInstructions) return;
            hasAttachmentsOrInstructions = value;
            // The combined flag is stored in inverted form, so clearing it hides the notice on
            // later true values of HasSpecialInstructions or HasAttachments.
            TrainerSettings.HideNotesOrAttachmentsNotice = !value;
            OnPropertyChanged(nameof(HasAttachmentsOrSpecialInstructions));
        }
    }

    /// <summary>
    /// Each read of these properties returns a new RelayCommand; only activation has a can-execute
    /// check.
    /// </summary>
    public RelayCommand ActivateTrainerCommand => new(ClearPendingState, CanActivateTrainer);
    public RelayCommand ViewReadmeCommand => new(ShowReadme, null);
    public RelayCommand ViewEditorOptionsCommand => new(ShowEditor, null);
    public RelayCommand ToggleAttachmentsOrSpecialInstructionsCommand => new(ToggleAttachmentsNotice, null);
}
