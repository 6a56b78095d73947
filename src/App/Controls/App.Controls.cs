/*
 * Holds every user preference in one shared object that serves both as a bindable view model and
 * as the JSON document kept in the user's data folder. LoadSettings runs at startup. While Shift
 * is held it can offer a chain of prompts, then either keeps defaults or replaces the shared
 * instance with one read from the file, and finally forces overrides such as the AppPaths.ahtb
 * values. Most setters ignore unchanged values and call yyb. Effects that reach the rest of the
 * app, such as the autostart task, font size and dialogs, are gated on settingsLoaded so they do
 * not fire while the file is being deserialized. SaveSettings writes the whole instance back
 * unless the user declined to keep a startup reset.
 */
namespace App.Controls {
    /// <summary>
    /// Members marked JsonPropertyName are read and written by System.Text.Json under exactly those
    /// keys, while JsonIgnore members exist only at runtime. Deserialize builds the object through
    /// the implicit public parameterless constructor. Every field initializer below is therefore
    /// the value for a key missing from the file; for example, a file without a Volume key leaves
    /// Volume at 0.5.
    /// </summary>
    public sealed class AppSettings : ViewModelBase {
        /// <summary>
        /// Created on first use of Instance and overwritten by LoadSettings with the deserialized
        /// object, so code should read Instance again after loading rather than keep an earlier
        /// reference.
        /// </summary>
        private static AppSettings instance;
        /// <summary>
        /// Stays false while defaults are built and while the file is deserialized, and becomes
        /// true at the end of LoadSettings on every path, including after an exception. Setters
        /// test it to skip work such as creating the autostart task or showing dialogs during
        /// loading.
        /// </summary>
        private static bool settingsLoaded;
        /// <summary>
        /// Set from the second startup reset prompt: it becomes true only when that box is answered
        /// No. When true, SaveSettings returns at once, so the reset values never overwrite the
        /// stored file.
        /// </summary>
        private static bool skipSaving;
        private bool isNewUser;
        private bool textToSpeech;
        private bool includePreviewVersions;
        private bool minimizeToTray;
        private bool useMicaEffect;
        private bool startInBackground;
        private double mainWindowTop;
        private double mainWindowLeft;
        private bool hasUnreadMessage;
        private bool hotkeysMutedAtStart;
        private bool autoCenterMainWindowOnStart;
        private bool maximizeMainWindowOnStart;
        private bool includeThirdParty;
        private bool disableIngameOverlayGlobal;
        private bool useAlternativeIngameOverlayHotkey;
        private bool mobileAppAutoConnectOnStart;
        /// <summary>
        /// Decoded from AvatarImage by its setter; AvatarImageBitmap falls back to AppPaths.ahty
        /// while this is null.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapSource avatarImageBitmap;
        private VoiceSex2 voiceSex;
        private KeyboardManufacturer keyboardRgbManufacturer;
        private bool keyboardRgb;
        private int featureLevelDialog;
        private bool autoLogin;
        private bool useProxy;
        private string proxyUsername;
        private string proxyPassword;
        private bool trainerHotkeysAreDisabled;
        private bool disableAllTrainerHotkeys;
        private bool disableTrainerHotkeysWhenGameIsntFocused;
        /// <summary>
        /// The three brushes exist only at runtime. Each is built from its custom colour string or,
        /// when that string is empty, taken from the current theme's resources by
        /// RefreshThemeBrushes.
        /// </summary>
        private System.Windows.Media.SolidColorBrush headerBackgroundBrush;
        private System.Windows.Media.SolidColorBrush headerForegroundBrush;
        private System.Windows.Media.SolidColorBrush headerForegroundOrangeBrush;
        private System.Windows.Media.ImageSource headerBackgroundImageSource;
        /// <summary>
        /// Persisted raw image bytes; headerBackgroundImageSource holds the decoded form, rebuilt
        /// by the HeaderBackgroundImage setter and cleared by RefreshThemeBrushes when no bytes are
        /// present.
        /// </summary>
        private byte[] headerBackgroundImage;
        private bool rememberLogin;
        private string auroraVersion;
        private bool hideGlobalSearchButton;
        private bool expandFavoriteList;
        private bool hideFavoriteExpandButton;
        private bool hideCosmosButton;
        private TrainerViewMode trainerViewMode;
        private bool freeUserWelcomeMessageShown;
        private bool rememberActivatedCheatsNoticeShown;
        private int trainerPageTabSelectedIndex;
        private int startupPageIndex;
        private int favoriteTrainersOrder;
        private bool autostartWithWindows;
        private bool enableSavegameProtection;
        private bool savegameProtectedPlaySoundOnlyOnce;
        private bool autoDeleteOldSavegameFiles;
        /// <summary>
        /// Collections start empty rather than null, so callers can add to them straight away on a
        /// fresh install. A file that stores an explicit null for one of these keys replaces the
        /// collection with null on deserialization.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> offlineTrainersIndex = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Defaults of true here apply both to new installs and to keys missing from an existing
        /// file.
        /// </summary>
        private bool showHomepageSponsor = true;
        private bool showGiveaways = true;
        private bool minimizeToTrayUsingMinimizeButton = true;
        private System.Collections.ObjectModel.ObservableCollection<TrainerEntry> favoriteTrainers = new System.Collections.ObjectModel.ObservableCollection<TrainerEntry>();
        private System.Collections.Generic.List<int> processWatcherIgnoreList = new System.Collections.Generic.List<int>();
        private System.Collections.ObjectModel.ObservableCollection<RecentGame> recentGames = new System.Collections.ObjectModel.ObservableCollection<RecentGame>();
        private System.Collections.Generic.Dictionary<int, DistributionPlatform> trainerListDistributionChoice = new System.Collections.Generic.Dictionary<int, DistributionPlatform>();
        private System.Collections.ObjectModel.ObservableCollection<string> standaloneTrainerDirectories = new System.Collections.ObjectModel.ObservableCollection<string>();
        private System.Collections.Generic.HashSet<System.Guid> ignoredMessages = new System.Collections.Generic.HashSet<System.Guid>();
        /// <summary>
        /// Volume 0 counts as muted through VolumeMuted, and the AppPaths.ahtb defaults set it to
        /// exactly 0.
        /// </summary>
        private double volume = 0.5;
        /// <summary>
        /// These window size defaults, 1310 by 910, are repeated in LoadSettings for the startup
        /// window position reset; keep both in step.
        /// </summary>
        private double mainWindowHeight = 910d;
        private double mainWindowWidth = 1310d;
        private string lastReadMessage = string.Empty;
        /// <summary>
        /// Default hotkeys: Ctrl+M for MuteTrainerHotkey, F1 with no modifier for
        /// ActivateTrainerHotkey, and NumPad1 with no modifier for DefaultStartingHotkey.
        /// </summary>
        private HotkeyBinding muteTrainerHotkey = new HotkeyBinding(System.Windows.Input.Key.M, System.Windows.Input.ModifierKeys.Control);
        private HotkeyBinding activateTrainerHotkey = new HotkeyBinding(System.Windows.Input.Key.F1, System.Windows.Input.ModifierKeys.None);
        private HotkeyBinding defaultStartingHotkey = new HotkeyBinding(System.Windows.Input.Key.NumPad1, System.Windows.Input.ModifierKeys.None);
        private ControllerKey controllerToggleKey = ControllerKey.LeftThumb;
        private bool useDarkMode = true;
        private bool mobileAppDisableOverlay = true;
        private bool mobileAppDisableHotkeys = true;
        private byte[] avatarImage = System.Array.Empty<byte>();
        private bool showTrainerChangelog = true;
        private bool showControllerNotifications = true;
        private string proxyAddress = string.Empty;
        private bool enableHardwareAcceleration = true;
        private string headerBackgroundColor = string.Empty;
        private string headerForegroundColor = string.Empty;
        private string headerForegroundColorOrange = string.Empty;
        /// <summary>
        /// The three keyboard colour fields are parsed forms of the text fields beside them and are
        /// never saved; only the strings reach the file. They start at green, white and red and
        /// change only when the matching string setter receives a different value.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Drawing.Color keyboardRgbActivateColor = System.Drawing.Color.Green;
        /// <summary>
        /// The initial text comes from ResourceStringTable and is not parsed at construction, so
        /// keyboardRgbActivateColor stays green until KeyboardRGBActivateColor is assigned a
        /// different string.
        /// </summary>
        private string keyboardRgbActivateColorText = ResourceStringTable.GetString(1685333975);
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Drawing.Color keyboardRgbUnusedColor = System.Drawing.Color.White;
        private string keyboardRgbUnusedColorText = ResourceStringTable.GetString(1685333985);
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Drawing.Color keyboardRgbDeactivateColor = System.Drawing.Color.Red;
        private string keyboardRgbDeactivateColorText = ResourceStringTable.GetString(1685334003);
        private string email = string.Empty;
        private string password = string.Empty;
        private bool useProcessWatcher = true;
        private bool autoDownloadOfflineTrainers = true;
        private bool enableNavigationSystem = true;
        private bool enableTimedEvents = true;
        private bool scanInstalledGames = true;
        private System.Collections.Generic.List<string> ignoredInstalledGames = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Starts at 3 and is only stored and restored by this class.
        /// </summary>
        private int trainerPageSortBySelectedIndex = 3;
        private int globalFontSize = 12;
        private string savegameBackupFolder = string.Empty;
        private bool savegameProtectionPlaySound = true;
        /// <summary>
        /// Savegame backup limits default to 20 backups, 200 MB per game and 30 days. They are
        /// stored without range checks, so zero or negative numbers from the file are kept as they
        /// are.
        /// </summary>
        private int keepLastAmountOfSavegameBackups = 20;
        private int maxMbOfSavegameBackupsPerGame = 200;
        private int daysToKeepSavegameFiles = 30;
        private System.Collections.Generic.List<int> savegameProtectionIgnoreList = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Lazily creates a default instance, without locking; LoadSettings may later replace the
        /// object this returns.
        /// </summary>
        public static AppSettings Instance {
            get {
                if (instance == null) {
                    instance = new AppSettings();
                }
                return instance;
            }
        }

        /// <summary>
        /// When AppPaths.ahtb is set, the data folder lies under AppPaths.ahtf via Path.Combine.
        /// Otherwise it lies under the roaming ApplicationData folder, joined by plain string
        /// concatenation, so any separator must come from the appended string itself.
        /// GetSettingsFilePath and SaveSettings both depend on this result.
        /// </summary>
        internal static string GetDataFolder() {
            if (AppPaths.ahtb) {
                return System.IO.Path.Combine(AppPaths.ahtf, ResourceStringTable.GetString(1685333773));
            }
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + ResourceStringTable.GetString(1685333667);
        }

        /// <summary>
        /// Makes the same choice as GetDataFolder, adding one more path segment in the
        /// AppPaths.ahtb case and appending a different string otherwise.
        /// </summary>
        public static string GetSharedDataFolder() {
            if (AppPaths.ahtb) {
                return System.IO.Path.Combine(AppPaths.ahtf, ResourceStringTable.GetString(1685333773), ResourceStringTable.GetString(1685333788));
            }
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + ResourceStringTable.GetString(1685333799);
        }

        /// <summary>
        /// Recomputed on every call, so the path follows AppPaths.ahtb at the moment of use.
        /// </summary>
        private static string GetSettingsFilePath() {
            return System.IO.Path.Combine(GetDataFolder(), ResourceStringTable.GetString(1685333841));
        }

        /// <summary>
        /// Startup entry point that fills Instance. Holding Shift opens a chain of yes/no boxes:
        /// Yes to the first means a reset, and the next box decides skipSaving. No moves on to a
        /// hardware acceleration offer, and No again to a window position reset, so at most one of
        /// the three options is taken. A reset returns early without reading the file. Otherwise a
        /// missing file keeps defaults and marks a new user, and an existing file replaces the
        /// instance. Every exception is caught and its message passed to AppPaths.ahuf.
        /// </summary>
        public static void LoadSettings() {
            try {
                bool useDefaults = false;
                // Checked before any prompt is shown, so a file that appears while the boxes are
                // open is not seen by this flag.
                bool settingsFileExists = System.IO.File.Exists(GetSettingsFilePath());
                bool resetSettings = false;
                bool disableHardwareAcceleration = false;
                bool resetWindowPosition = false;
                // Keyboard.IsKeyDown reads the live key state, so Shift must still be held at the
                // moment this line runs.
                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift)) {
                    if (System.Windows.MessageBox.Show(ResourceStringTable.GetString(1685333884), ResourceStringTable.GetString(1685332178), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.MessageBoxResult.Yes) {
                        resetSettings = true;
                        // A Yes here keeps saving enabled, so the reset values overwrite the
                        // stored file on the next SaveSettings; No sets skipSaving and the file on
                        // disk stays as it was.
                        skipSaving = System.Windows.MessageBox.Show(ResourceStringTable.GetString(1685332218), ResourceStringTable.GetString(1685332178), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.MessageBoxResult.No;
                    } else if (System.Windows.MessageBox.Show(ResourceStringTable.GetString(1685332362), ResourceStringTable.GetString(1685332414), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.MessageBoxResult.Yes) {
                        disableHardwareAcceleration = true;
                    } else if (System.Windows.MessageBox.Show(ResourceStringTable.GetString(1685332422), ResourceStringTable.GetString(1685332451), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.MessageBoxResult.Yes) {
                        resetWindowPosition = true;
                    }
                }
                string path = GetSettingsFilePath();
                // Reached on a requested reset or on a first run without a file; only the reset
                // returns early, while a missing file falls through with useDefaults set.
                if (resetSettings || !settingsFileExists) {
                    if (resetSettings) {
                        // The file is never read on this path, so Instance keeps constructor
                        // defaults unless it was touched before loading; with all header colour
                        // strings empty, every brush comes from theme resources.
                        Instance.RefreshThemeBrushes();
                        Instance.IsNewUser = true;
                        if (disableHardwareAcceleration) {
                            Instance.EnableHardwareAcceleration = false;
                        }
                        // settingsLoaded has to be set here because this return skips the
                        // assignment at the end of the method.
                        ApplyRestrictedModeDefaults();
                        settingsLoaded = true;
                        AppPaths.ahuf(ResourceStringTable.GetString(1685332226));
                        return;
                    }
                    useDefaults = true;
                }
                if (!useDefaults) {
                    // Replaces the shared instance. Field initializers run first, then the setter
                    // for each key present, all while settingsLoaded is still false. Setters that
                    // do not check that flag, such as Volume, UseDarkMode or
                    // DisableAllTrainerHotkeys, still run their effects during this call. An
                    // unreadable or invalid file throws, and the catch leaves the earlier instance
                    // in place.
                    instance = System.Text.Json.JsonSerializer.Deserialize<AppSettings>(System.IO.File.ReadAllBytes(path));
                } else {
                    // First run without a file: the default instance gets IsNewUser and
                    // RememberLogin switched on.
                    Instance.IsNewUser = true;
                    Instance.RememberLogin = true;
                }
                // Runs after deserialization so the AppPaths.ahtb values override whatever the
                // file held; for example, a stored Volume of 0.8 becomes 0.
                ApplyRestrictedModeDefaults();
                // Applied after the file and the restricted defaults, so the startup answer wins
                // over both.
                if (disableHardwareAcceleration) {
                    Instance.EnableHardwareAcceleration = false;
                }
                // Puts the window back at 0,0 with the default 1310 by 910 size, replacing the
                // stored values outright rather than merging them.
                if (resetWindowPosition) {
                    Instance.MainWindowTop = 0d;
                    Instance.MainWindowLeft = 0d;
                    Instance.MainWindowHeight = 910d;
                    Instance.MainWindowWidth = 1310d;
                }
                AppPaths.ahuf(ResourceStringTable.GetString(1685332226));
            } catch (System.Exception ex) {
                AppPaths.ahuf(ResourceStringTable.GetString(1685332244) + ex.Message);
            }
            settingsLoaded = true;
        }

        /// <summary>
        /// Acts only when AppPaths.ahtb is set. It is called on every load path once the instance
        /// is final, so these values override the stored ones on each start. The Volume assignment
        /// also reaches ProgressTracker.CompleteByValueAsync through that setter.
        /// </summary>
        private static void ApplyRestrictedModeDefaults() {
            if (AppPaths.ahtb) {
                Instance.EnableHardwareAcceleration = false;
                Instance.UseProcessWatcher = false;
                Instance.Volume = 0d;
                Instance.StartupPageIndex = 1;
                Instance.ScanInstalledGames = false;
            }
        }

        /// <summary>
        /// Reorders FavoriteTrainers in place by FavoriteTrainersOrder: 1 sorts by GameName
        /// ascending, 2 by GameName descending, 3 by LastAccessed descending, and any other value
        /// returns with no change. A sorted copy is built, then each item is moved to its target
        /// index, so the same ObservableCollection keeps its identity and raises Move changes.
        /// Example with order 1 and [C, A, B]: A moves from 1 to 0 giving [A, C, B], B moves from 2
        /// to 1 giving [A, B, C], and C is already at 2.
        /// </summary>
        public static void SortFavoriteTrainers() {
            System.Collections.Generic.List<TrainerEntry> sorted = new System.Collections.Generic.List<TrainerEntry>(Instance.FavoriteTrainers);
            if (Instance.FavoriteTrainersOrder == 1) {
                // List.Sort is not stable, so entries with equal names may change places relative
                // to each other; a null GameName on the left of CompareTo throws.
                sorted.Sort(CompareByName);
            } else if (Instance.FavoriteTrainersOrder == 2) {
                sorted.Sort((first, second) => second.GameName.CompareTo(first.GameName));
            } else if (Instance.FavoriteTrainersOrder == 3) {
                sorted.Sort(CompareByLastAccessed);
            } else {
                return;
            }
            // Items before index i are already final, so IndexOf finds sorted[i] at i or later.
            // IndexOf uses the default equality, so two entries that compare equal would both
            // resolve to the first one.
            for (int i = 0; i < sorted.Count; i++) {
                Instance.FavoriteTrainers.Move(Instance.FavoriteTrainers.IndexOf(sorted[i]), i);
            }
        }

        private static int CompareByName(TrainerEntry first, TrainerEntry second) {
            return first.GameName.CompareTo(second.GameName);
        }

        /// <summary>
        /// The arguments are swapped so the largest LastAccessed comes first.
        /// </summary>
        private static int CompareByLastAccessed(TrainerEntry first, TrainerEntry second) {
            return second.LastAccessed.CompareTo(first.LastAccessed);
        }

        /// <summary>
        /// Writes the whole Instance as indented UTF-8 JSON, replacing the previous file entirely,
        /// and returns at once when skipSaving is set. The data folder is created first because a
        /// new user may not have one yet. Failures go to AppPaths.ahuf with a time stamp and the
        /// full exception text, and that call has its own catch, so SaveSettings never throws to
        /// its caller.
        /// </summary>
        public static void SaveSettings() {
            if (skipSaving) {
                return;
            }
            try {
                System.IO.Directory.CreateDirectory(GetDataFolder());
                string path = GetSettingsFilePath();
                // JsonIgnore members and fields are left out; JsonPropertyOrder(-1) on
                // KeyboardRGBManufacturer makes it the first key written.
                byte[] data = System.Text.Json.JsonSerializer.SerializeToUtf8Bytes<AppSettings>(Instance, new System.Text.Json.JsonSerializerOptions() { WriteIndented = true });
                System.IO.File.WriteAllBytes(path, data);
                AppPaths.ahuf(ResourceStringTable.GetString(1685332297));
            } catch (System.Exception ex) {
                try {
                    // Invariant culture keeps the time stamp format the same whatever the user's
                    // locale.
                    AppPaths.ahuf(ResourceStringTable.GetString(1685332306) + System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) + ResourceStringTable.GetString(1685333539) + ex?.ToString());
                } catch (System.Exception) {
                }
            }
        }

        /// <summary>
        /// Handler for OpenSettingsFolder. It shows an information box when no settings file exists
        /// yet. Otherwise it starts ResourceStringTable.GetString(1685333904) through the shell, with an argument
        /// string built around the file path, and ignores any failure to start.
        /// </summary>
        private static void OpenSettingsFile(object parameter) {
            if (!System.IO.File.Exists(GetSettingsFilePath())) {
                System.Windows.MessageBox.Show(ResourceStringTable.GetString(1685333566), ResourceStringTable.GetString(1685333893), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            try {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ResourceStringTable.GetString(1685333904), ResourceStringTable.GetString(1685333927) + GetSettingsFilePath() + ResourceStringTable.GetString(1685347520)) { UseShellExecute = true });
            } catch {
            }
        }

        /// <summary>
        /// A new RelayCommand wrapping OpenSettingsFile is built on every read.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public RelayCommand OpenSettingsFolder {
            get {
                return new RelayCommand(OpenSettingsFile, null);
            }
        }

        /// <summary>
        /// The JsonPropertyName keys throughout this class fix the file format: renaming a property
        /// is harmless, but changing a key string makes existing files lose that value on the next
        /// load.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("OfflineTrainersIndex")]
        public System.Collections.Generic.Dictionary<string, string> OfflineTrainersIndex {
            get {
                return offlineTrainersIndex;
            }
            set {
                offlineTrainersIndex = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("IsNewUser")]
        public bool IsNewUser {
            get {
                return isNewUser;
            }
            set {
                isNewUser = value;
            }
        }

        /// <summary>
        /// Setters of this form return early when the value is unchanged, so yyb is called only on
        /// a real change, and always after the new value is stored.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("TextToSpeech")]
        public bool TextToSpeech {
            get {
                return textToSpeech;
            }
            set {
                if (value == textToSpeech) {
                    return;
                }
                textToSpeech = value;
                yyb(ResourceStringTable.GetString(1685332340));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("IncludePreviewVersions")]
        public bool IncludePreviewVersions {
            get {
                return includePreviewVersions;
            }
            set {
                if (value == includePreviewVersions) {
                    return;
                }
                includePreviewVersions = value;
                yyb(ResourceStringTable.GetString(1685332635));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ShowHomepageSponsor")]
        public bool ShowHomepageSponsor {
            get {
                return showHomepageSponsor;
            }
            set {
                if (value == showHomepageSponsor) {
                    return;
                }
                showHomepageSponsor = value;
                yyb(ResourceStringTable.GetString(1685332644));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ShowGiveaways")]
        public bool ShowGiveaways {
            get {
                return showGiveaways;
            }
            set {
                if (value == showGiveaways) {
                    return;
                }
                showGiveaways = value;
                yyb(ResourceStringTable.GetString(1685332674));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MinimizeToTray")]
        public bool MinimizeToTray {
            get {
                return minimizeToTray;
            }
            set {
                if (value == minimizeToTray) {
                    return;
                }
                minimizeToTray = value;
                yyb(ResourceStringTable.GetString(1685332694));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MinimizeToTrayUsingMinimizeButton")]
        public bool MinimizeToTrayUsingMinimizeButton {
            get {
                return minimizeToTrayUsingMinimizeButton;
            }
            set {
                if (value == minimizeToTrayUsingMinimizeButton) {
                    return;
                }
                minimizeToTrayUsingMinimizeButton = value;
                yyb(ResourceStringTable.GetString(1685332731));
            }
        }

        /// <summary>
        /// Also read by ApplyTheme, which calls MicaHost.jrs only while this is true; changing this
        /// setting alone does not call ApplyTheme.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("UseMicaEffect")]
        public bool UseMicaEffect {
            get {
                return useMicaEffect;
            }
            set {
                if (value == useMicaEffect) {
                    return;
                }
                useMicaEffect = value;
                yyb(ResourceStringTable.GetString(1685332499));
            }
        }

        /// <summary>
        /// A plain stored value with no change check and no yyb call, unlike the guarded setters
        /// above; the other setters that only assign a field behave the same way.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("StartInBackground")]
        public bool StartInBackground {
            get {
                return startInBackground;
            }
            set {
                startInBackground = value;
            }
        }

        /// <summary>
        /// The setter swaps the whole collection, which happens when the file holds this key;
        /// anything that kept the previous collection will not see the loaded items.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("FavoriteTrainers")]
        public System.Collections.ObjectModel.ObservableCollection<TrainerEntry> FavoriteTrainers {
            get {
                return favoriteTrainers;
            }
            set {
                favoriteTrainers = value;
            }
        }

        /// <summary>
        /// Integer lists here and in SavegameProtectionIgnoreList are stored as plain JSON arrays,
        /// and nothing in this class removes duplicates from them.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("ProcessWatcherIgnoreList")]
        public System.Collections.Generic.List<int> ProcessWatcherIgnoreList {
            get {
                return processWatcherIgnoreList;
            }
            set {
                processWatcherIgnoreList = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("RecentGames")]
        public System.Collections.ObjectModel.ObservableCollection<RecentGame> RecentGames {
            get {
                return recentGames;
            }
            set {
                recentGames = value;
            }
        }

        /// <summary>
        /// Integer keys are written as JSON property-name strings and parsed back to int on load.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("TrainerListDistributionChoice")]
        public System.Collections.Generic.Dictionary<int, DistributionPlatform> TrainerListDistributionChoice {
            get {
                return trainerListDistributionChoice;
            }
            set {
                trainerListDistributionChoice = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("StandaloneTrainerDirectories")]
        public System.Collections.ObjectModel.ObservableCollection<string> StandaloneTrainerDirectories {
            get {
                return standaloneTrainerDirectories;
            }
            set {
                standaloneTrainerDirectories = value;
            }
        }

        /// <summary>
        /// A HashSet, so repeated ids in the file collapse into one entry on load.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("IgnoredMessages")]
        public System.Collections.Generic.HashSet<System.Guid> IgnoredMessages {
            get {
                return ignoredMessages;
            }
            set {
                ignoredMessages = value;
            }
        }

        /// <summary>
        /// A change is passed to ProgressTracker.CompleteByValueAsync before yyb is called twice. This setter does
        /// not check settingsLoaded, so a stored Volume other than 0.5 also reaches
        /// ProgressTracker.CompleteByValueAsync while the file is being read.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("Volume")]
        public double Volume {
            get {
                return volume;
            }
            set {
                if (value == volume) {
                    return;
                }
                volume = value;
                ProgressTracker.CompleteByValueAsync(value);
                yyb(ResourceStringTable.GetString(1685332519));
                yyb(ResourceStringTable.GetString(1685332528));
            }
        }

        /// <summary>
        /// Derived from Volume and not saved; only exactly 0 counts as muted, so 0.01 does not.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public bool VolumeMuted {
            get {
                return Volume == 0d;
            }
        }

        /// <summary>
        /// Built on each read and runs TestVolume.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public RelayCommand TestVolumeCommand {
            get {
                return new RelayCommand(TestVolume, null);
            }
        }

        /// <summary>
        /// Window geometry is stored without checks; LoadSettings resets it only when the user asks
        /// at startup.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("MainWindowHeight")]
        public double MainWindowHeight {
            get {
                return mainWindowHeight;
            }
            set {
                mainWindowHeight = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MainWindowWidth")]
        public double MainWindowWidth {
            get {
                return mainWindowWidth;
            }
            set {
                mainWindowWidth = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MainWindowTop")]
        public double MainWindowTop {
            get {
                return mainWindowTop;
            }
            set {
                mainWindowTop = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MainWindowLeft")]
        public double MainWindowLeft {
            get {
                return mainWindowLeft;
            }
            set {
                mainWindowLeft = value;
            }
        }

        /// <summary>
        /// Saved, unlike HasUnreadMessage below, which is JsonIgnore and starts false on every run.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("LastReadMessage")]
        public string LastReadMessage {
            get {
                return lastReadMessage;
            }
            set {
                lastReadMessage = value;
            }
        }

        [System.Text.Json.Serialization.JsonIgnore]
        public bool HasUnreadMessage {
            get {
                return hasUnreadMessage;
            }
            set {
                if (value == hasUnreadMessage) {
                    return;
                }
                hasUnreadMessage = value;
                yyb(ResourceStringTable.GetString(1685332550));
            }
        }

        /// <summary>
        /// The casts to object make this a reference comparison, so assigning a new HotkeyBinding
        /// with the same key and modifiers still counts as a change and calls yyb.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("MuteTrainerHotkey")]
        public HotkeyBinding MuteTrainerHotkey {
            get {
                return muteTrainerHotkey;
            }
            set {
                if ((object)value == (object)muteTrainerHotkey) {
                    return;
                }
                muteTrainerHotkey = value;
                yyb(ResourceStringTable.GetString(1685332585));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ActivateTrainerHotkey")]
        public HotkeyBinding ActivateTrainerHotkey {
            get {
                return activateTrainerHotkey;
            }
            set {
                if ((object)value == (object)activateTrainerHotkey) {
                    return;
                }
                activateTrainerHotkey = value;
                yyb(ResourceStringTable.GetString(1685332593));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("DefaultStartingHotkey")]
        public HotkeyBinding DefaultStartingHotkey {
            get {
                return defaultStartingHotkey;
            }
            set {
                if ((object)value == (object)defaultStartingHotkey) {
                    return;
                }
                defaultStartingHotkey = value;
                yyb(ResourceStringTable.GetString(1685332893));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("HotkeysMutedAtStart")]
        public bool HotkeysMutedAtStart {
            get {
                return hotkeysMutedAtStart;
            }
            set {
                hotkeysMutedAtStart = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ControllerToggleKey")]
        public ControllerKey ControllerToggleKey {
            get {
                return controllerToggleKey;
            }
            set {
                controllerToggleKey = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("AutoCenterMainWindowOnStart")]
        public bool AutoCenterMainWindowOnStart {
            get {
                return autoCenterMainWindowOnStart;
            }
            set {
                autoCenterMainWindowOnStart = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MaximizeMainWindowOnStart")]
        public bool MaximizeMainWindowOnStart {
            get {
                return maximizeMainWindowOnStart;
            }
            set {
                maximizeMainWindowOnStart = value;
            }
        }

        /// <summary>
        /// When the value is unchanged the setter still calls RefreshThemeBrushes, so any file
        /// containing this key fills the brushes during loading. On a change, ApplyTheme must run
        /// before RefreshThemeBrushes because the brushes are looked up in the newly merged
        /// dictionaries. This setter does not check settingsLoaded, so a stored false applies the
        /// light theme while the file is being read.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("UseDarkMode")]
        public bool UseDarkMode {
            get {
                return useDarkMode;
            }
            set {
                if (value == useDarkMode) {
                    RefreshThemeBrushes();
                    return;
                }
                useDarkMode = value;
                yyb(ResourceStringTable.GetString(1685332921));
                ApplyTheme(value ? ThemeKind.Dark : ThemeKind.Light);
                RefreshThemeBrushes();
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("IncludeThirdParty")]
        public bool IncludeThirdParty {
            get {
                return includeThirdParty;
            }
            set {
                if (value == includeThirdParty) {
                    return;
                }
                includeThirdParty = value;
                yyb(ResourceStringTable.GetString(1685332943));
            }
        }

        /// <summary>
        /// Fills each header brush from the resources of Application.Current, but only for colours
        /// left empty, so custom colours survive a theme change; it also clears the decoded header
        /// image when no bytes are stored. FindResource throws when a key is missing, and the cast
        /// throws if the resource is not a SolidColorBrush. The four yyb calls follow in every
        /// case, even when nothing was replaced.
        /// </summary>
        internal void RefreshThemeBrushes() {
            if (string.IsNullOrEmpty(HeaderBackgroundColor)) {
                HeaderBackgroundBrushInternal = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.FindResource(ResourceStringTable.GetString(1685332951));
            }
            if (string.IsNullOrEmpty(HeaderForegroundColor)) {
                HeaderForegroundBrushInternal = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.FindResource(ResourceStringTable.GetString(1685332746));
            }
            if (string.IsNullOrEmpty(HeaderForegroundColorOrange)) {
                HeaderForegroundOrangeBrushInternal = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.FindResource(ResourceStringTable.GetString(1685332765));
            }
            if (HeaderBackgroundImage == null || HeaderBackgroundImage.Length == 0) {
                HeaderBackgroundImageInternal = null;
            }
            yyb(ResourceStringTable.GetString(1685332772));
            yyb(ResourceStringTable.GetString(1685332824));
            yyb(ResourceStringTable.GetString(1685332860));
            yyb(ResourceStringTable.GetString(1685335210));
        }

        /// <summary>
        /// Rebuilds the application's merged dictionaries from scratch: a theme-named dictionary, a
        /// shared one, then a variant chosen by the theme. Clearing first drops every dictionary
        /// merged earlier, including any added elsewhere. For duplicate keys WPF resolves from the
        /// last merged dictionary, so the variant overrides the two before it. When UseMicaEffect
        /// is on and AppContext.obu is set, MicaHost.jrs is then called with it.
        /// </summary>
        private static void ApplyTheme(ThemeKind theme) {
            System.Collections.ObjectModel.Collection<System.Windows.ResourceDictionary> dictionaries = System.Windows.Application.Current.Resources.MergedDictionaries;
            dictionaries.Clear();
            // The interpolation uses the ThemeKind member name, so renaming a member changes the
            // resource URI.
            dictionaries.Add(new System.Windows.ResourceDictionary() { Source = new System.Uri($"{ResourceStringTable.GetString(1685335246)}{theme}{ResourceStringTable.GetString(1685335287)}", System.UriKind.RelativeOrAbsolute) });
            dictionaries.Add(new System.Windows.ResourceDictionary() { Source = new System.Uri(ResourceStringTable.GetString(1685335043), System.UriKind.RelativeOrAbsolute) });
            string prefix = ResourceStringTable.GetString(1685335106);
            string variant = theme == ThemeKind.Dark ? ResourceStringTable.GetString(1685335151) : ResourceStringTable.GetString(1685335132);
            dictionaries.Add(new System.Windows.ResourceDictionary() { Source = new System.Uri(prefix + variant + ResourceStringTable.GetString(1685335287), System.UriKind.Relative) });
            if (Instance.UseMicaEffect && AppContext.obu != null) {
                MicaHost.jrs(AppContext.obu);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("DisableIngameOverlayGlobal")]
        public bool DisableIngameOverlayGlobal {
            get {
                return disableIngameOverlayGlobal;
            }
            set {
                if (value == disableIngameOverlayGlobal) {
                    return;
                }
                disableIngameOverlayGlobal = value;
                yyb(ResourceStringTable.GetString(1685335154));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("UseAlternativeIngameOverlayHotkey")]
        public bool UseAlternativeIngameOverlayHotkey {
            get {
                return useAlternativeIngameOverlayHotkey;
            }
            set {
                if (value == useAlternativeIngameOverlayHotkey) {
                    return;
                }
                useAlternativeIngameOverlayHotkey = value;
                yyb(ResourceStringTable.GetString(1685335443));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MobileAppDisableOverlay")]
        public bool MobileAppDisableOverlay {
            get {
                return mobileAppDisableOverlay;
            }
            set {
                if (value == mobileAppDisableOverlay) {
                    return;
                }
                mobileAppDisableOverlay = value;
                yyb(ResourceStringTable.GetString(1685335499));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MobileAppDisableHotkeys")]
        public bool MobileAppDisableHotkeys {
            get {
                return mobileAppDisableHotkeys;
            }
            set {
                if (value == mobileAppDisableHotkeys) {
                    return;
                }
                mobileAppDisableHotkeys = value;
                yyb(ResourceStringTable.GetString(1685335509));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MobileAppAutoConnectOnStart")]
        public bool MobileAppAutoConnectOnStart {
            get {
                return mobileAppAutoConnectOnStart;
            }
            set {
                if (value == mobileAppAutoConnectOnStart) {
                    return;
                }
                mobileAppAutoConnectOnStart = value;
                yyb(ResourceStringTable.GetString(1685335543));
            }
        }

        /// <summary>
        /// Compared by reference, so a new array with the same bytes still counts as a change.
        /// Non-empty bytes are decoded with ImageDecoder.aclp into avatarImageBitmap, and
        /// ProgressTracker.CompleteEntryZeroAsync is called only once loading has finished. Null or empty input stores
        /// the array but leaves avatarImageBitmap as it was.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("AvatarImage")]
        public byte[] AvatarImage {
            get {
                return avatarImage;
            }
            set {
                if (value == avatarImage) {
                    return;
                }
                avatarImage = value;
                if (value != null && value.Length != 0) {
                    avatarImageBitmap = ImageDecoder.aclp(value);
                    if (settingsLoaded) {
                        ProgressTracker.CompleteEntryZeroAsync();
                    }
                    yyb(ResourceStringTable.GetString(1685335317));
                }
                yyb(ResourceStringTable.GetString(1685335357));
            }
        }

        /// <summary>
        /// Returns AppPaths.ahty whenever no avatar has been decoded, for example on a fresh
        /// install.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.Imaging.BitmapSource AvatarImageBitmap {
            get {
                return avatarImageBitmap ?? AppPaths.ahty;
            }
        }

        /// <summary>
        /// Stored as the enum's number, because the serializer options used here set no string
        /// converter; renumbering VoiceSex2 changes how saved files are read.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("VoiceSex")]
        public VoiceSex2 VoiceSex {
            get {
                return voiceSex;
            }
            set {
                voiceSex = value;
            }
        }

        /// <summary>
        /// JsonPropertyOrder(-1) writes this key before every property with the default order 0;
        /// like VoiceSex, the enum is stored as a number.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyOrder(-1)]
        [System.Text.Json.Serialization.JsonPropertyName("KeyboardRGBManufacturer")]
        public KeyboardManufacturer KeyboardRGBManufacturer {
            get {
                return keyboardRgbManufacturer;
            }
            set {
                keyboardRgbManufacturer = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("KeyboardRGB")]
        public bool KeyboardRGB {
            get {
                return keyboardRgb;
            }
            set {
                if (value == keyboardRgb) {
                    return;
                }
                keyboardRgb = value;
                yyb(ResourceStringTable.GetString(1685335363));
            }
        }

        /// <summary>
        /// The JSON key differs from the property name, so anything reading the file by key must
        /// use ShowTrainerChangelogV2.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("ShowTrainerChangelogV2")]
        public bool ShowTrainerChangelog {
            get {
                return showTrainerChangelog;
            }
            set {
                if (value == showTrainerChangelog) {
                    return;
                }
                showTrainerChangelog = value;
                yyb(ResourceStringTable.GetString(1685335377));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ShowControllerNotifications")]
        public bool ShowControllerNotifications {
            get {
                return showControllerNotifications;
            }
            set {
                if (value == showControllerNotifications) {
                    return;
                }
                showControllerNotifications = value;
                yyb(ResourceStringTable.GetString(1685335420));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("FeatureLevelDialog")]
        public int FeatureLevelDialog {
            get {
                return featureLevelDialog;
            }
            set {
                featureLevelDialog = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("AutoLogin")]
        public bool AutoLogin {
            get {
                return autoLogin;
            }
            set {
                if (value == autoLogin) {
                    return;
                }
                autoLogin = value;
                yyb(ResourceStringTable.GetString(1685335698));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("UseProxy")]
        public bool UseProxy {
            get {
                return useProxy;
            }
            set {
                if (value == useProxy) {
                    return;
                }
                useProxy = value;
                yyb(ResourceStringTable.GetString(1685335714));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ProxyAddress")]
        public string ProxyAddress {
            get {
                return proxyAddress;
            }
            set {
                if (value == proxyAddress) {
                    return;
                }
                proxyAddress = value;
                yyb(ResourceStringTable.GetString(1685335741));
            }
        }

        /// <summary>
        /// Unlike ProxyAddress, which starts as an empty string, the proxy user name and password
        /// start as null until they are set.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("ProxyUsername")]
        public string ProxyUsername {
            get {
                return proxyUsername;
            }
            set {
                if (value == proxyUsername) {
                    return;
                }
                proxyUsername = value;
                yyb(ResourceStringTable.GetString(1685335744));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ProxyPassword")]
        [System.Text.Json.Serialization.JsonConverter(typeof(ProtectedStringJsonConverter))]
        public string ProxyPassword {
            get {
                return proxyPassword;
            }
            set {
                if (value == proxyPassword) {
                    return;
                }
                proxyPassword = value;
                yyb(ResourceStringTable.GetString(1685335764));
            }
        }

        /// <summary>
        /// Forced to false by the AppPaths.ahtb defaults and by the startup prompt; both overrides
        /// run after the file is read, so the stored value is replaced in memory and reaches the
        /// file only on the next SaveSettings.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("EnableHardwareAcceleration")]
        public bool EnableHardwareAcceleration {
            get {
                return enableHardwareAcceleration;
            }
            set {
                if (value == enableHardwareAcceleration) {
                    return;
                }
                enableHardwareAcceleration = value;
                yyb(ResourceStringTable.GetString(1685335800));
            }
        }

        /// <summary>
        /// Runtime state that is never saved. The setter runs synchronously on the UI thread
        /// through Dispatcher.Invoke, so it can be called from any thread but needs
        /// Application.Current. While DisableAllTrainerHotkeys is true the stored value is forced
        /// to true: assigning false leaves it true, yet yyb is still called.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public bool TrainerHotkeysAreDisabled {
            get {
                return trainerHotkeysAreDisabled;
            }
            set {
                System.Windows.Application.Current.Dispatcher.Invoke(() => {
                    if (value == trainerHotkeysAreDisabled) {
                        return;
                    }
                    if (DisableAllTrainerHotkeys) {
                        trainerHotkeysAreDisabled = true;
                    } else {
                        trainerHotkeysAreDisabled = value;
                    }
                    yyb(ResourceStringTable.GetString(1685333943));
                });
            }
        }

        /// <summary>
        /// The field is updated before TrainerHotkeysAreDisabled is assigned, which matters when
        /// switching this off: if the old true were still visible, that setter would force its
        /// value back to true. Example: going from true to false stores false here, then
        /// TrainerHotkeysAreDisabled receives false and keeps it. Because this setter ignores
        /// settingsLoaded, a stored true also goes through the dispatcher during deserialization.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("DisableAllTrainerHotkeys")]
        public bool DisableAllTrainerHotkeys {
            get {
                return disableAllTrainerHotkeys;
            }
            set {
                if (value == disableAllTrainerHotkeys) {
                    return;
                }
                disableAllTrainerHotkeys = value;
                TrainerHotkeysAreDisabled = value;
                yyb(ResourceStringTable.GetString(1685335577));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("DisableTrainerHotkeysWhenGameIsntFocused")]
        public bool DisableTrainerHotkeysWhenGameIsntFocused {
            get {
                return disableTrainerHotkeysWhenGameIsntFocused;
            }
            set {
                disableTrainerHotkeysWhenGameIsntFocused = value;
            }
        }

        /// <summary>
        /// Assigned by HeaderBackgroundColor or RefreshThemeBrushes; this setter makes no yyb call,
        /// so those callers make it themselves.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.SolidColorBrush HeaderBackgroundBrushInternal {
            get {
                return headerBackgroundBrush;
            }
            set {
                headerBackgroundBrush = value;
            }
        }

        /// <summary>
        /// Null or empty clears the custom colour, stores string.Empty and lets RefreshThemeBrushes
        /// take the theme brush. Other text is parsed with ColorTranslator.FromHtml, and the brush
        /// is built before the string is stored, so text that FromHtml rejects leaves both the old
        /// string and the old brush untouched. Example: "#FF8000" gives A 255, R 255, G 128, B 0.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("HeaderBackgroundColor")]
        public string HeaderBackgroundColor {
            get {
                return headerBackgroundColor;
            }
            set {
                if (value == headerBackgroundColor) {
                    return;
                }
                if (string.IsNullOrEmpty(value)) {
                    headerBackgroundColor = string.Empty;
                    yyb(ResourceStringTable.GetString(1685335608));
                    RefreshThemeBrushes();
                    return;
                }
                try {
                    System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(value);
                    HeaderBackgroundBrushInternal = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
                    headerBackgroundColor = value;
                    yyb(ResourceStringTable.GetString(1685335608));
                    yyb(ResourceStringTable.GetString(1685332772));
                } catch {
                }
            }
        }

        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.SolidColorBrush HeaderForegroundBrushInternal {
            get {
                return headerForegroundBrush;
            }
            set {
                headerForegroundBrush = value;
            }
        }

        /// <summary>
        /// Follows the same rules as HeaderBackgroundColor for the header foreground brush,
        /// including silently keeping the old value when the text cannot be parsed.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("HeaderForegroundColor")]
        public string HeaderForegroundColor {
            get {
                return headerForegroundColor;
            }
            set {
                if (value == headerForegroundColor) {
                    return;
                }
                if (string.IsNullOrEmpty(value)) {
                    headerForegroundColor = string.Empty;
                    yyb(ResourceStringTable.GetString(1685335620));
                    RefreshThemeBrushes();
                    return;
                }
                try {
                    System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(value);
                    HeaderForegroundBrushInternal = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
                    headerForegroundColor = value;
                    yyb(ResourceStringTable.GetString(1685335620));
                    yyb(ResourceStringTable.GetString(1685332824));
                } catch {
                }
            }
        }

        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.SolidColorBrush HeaderForegroundOrangeBrushInternal {
            get {
                return headerForegroundOrangeBrush;
            }
            set {
                headerForegroundOrangeBrush = value;
            }
        }

        /// <summary>
        /// Follows the same rules for the orange foreground brush; clearing it falls back to the
        /// theme resource through RefreshThemeBrushes.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("HeaderForegroundColorOrange")]
        public string HeaderForegroundColorOrange {
            get {
                return headerForegroundColorOrange;
            }
            set {
                if (value == headerForegroundColorOrange) {
                    return;
                }
                if (string.IsNullOrEmpty(value)) {
                    headerForegroundColorOrange = string.Empty;
                    yyb(ResourceStringTable.GetString(1685335648));
                    RefreshThemeBrushes();
                    return;
                }
                try {
                    System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(value);
                    HeaderForegroundOrangeBrushInternal = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
                    headerForegroundColorOrange = value;
                    yyb(ResourceStringTable.GetString(1685335648));
                    yyb(ResourceStringTable.GetString(1685332860));
                } catch {
                }
            }
        }

        /// <summary>
        /// Runtime only; RefreshThemeBrushes clears it when HeaderBackgroundImage is null or empty.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Windows.Media.ImageSource HeaderBackgroundImageInternal {
            get {
                return headerBackgroundImageSource;
            }
            set {
                headerBackgroundImageSource = value;
            }
        }

        /// <summary>
        /// Compared by reference, as AvatarImage is. Null clears the decoded image, while other
        /// bytes go through ImageDecoder.aclp first. The bytes are stored and yyb called only if
        /// decoding succeeds, so undecodable data is dropped and the old image is kept.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("HeaderBackgroundImage")]
        public byte[] HeaderBackgroundImage {
            get {
                return headerBackgroundImage;
            }
            set {
                if (value == headerBackgroundImage) {
                    return;
                }
                try {
                    if (value == null) {
                        HeaderBackgroundImageInternal = null;
                    } else {
                        HeaderBackgroundImageInternal = ImageDecoder.aclp(value);
                    }
                    headerBackgroundImage = value;
                    yyb(ResourceStringTable.GetString(1685335942));
                    yyb(ResourceStringTable.GetString(1685335210));
                } catch {
                }
            }
        }

        /// <summary>
        /// Parses the text with ColorTranslator.FromHtml and stores the text only on success. On
        /// failure the colour falls back to green while the previous text is kept and yyb is not
        /// called.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("KeyboardRGBActivateColor")]
        public string KeyboardRGBActivateColor {
            get {
                return keyboardRgbActivateColorText;
            }
            set {
                if (value == keyboardRgbActivateColorText) {
                    return;
                }
                try {
                    keyboardRgbActivateColor = System.Drawing.ColorTranslator.FromHtml(value);
                    keyboardRgbActivateColorText = value;
                    yyb(ResourceStringTable.GetString(1685335970));
                } catch {
                    keyboardRgbActivateColor = System.Drawing.Color.Green;
                }
            }
        }

        /// <summary>
        /// Uses the same parsing rule as KeyboardRGBActivateColor, with white as the fallback on
        /// failure.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("KeyboardRGBUnusedColor")]
        public string KeyboardRGBUnusedColor {
            get {
                return keyboardRgbUnusedColorText;
            }
            set {
                if (value == keyboardRgbUnusedColorText) {
                    return;
                }
                try {
                    keyboardRgbUnusedColor = System.Drawing.ColorTranslator.FromHtml(value);
                    keyboardRgbUnusedColorText = value;
                    yyb(ResourceStringTable.GetString(1685336013));
                } catch {
                    keyboardRgbUnusedColor = System.Drawing.Color.White;
                }
            }
        }

        /// <summary>
        /// Uses the same parsing rule again, with red as the fallback on failure.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("KeyboardRGBDeactivateColor")]
        public string KeyboardRGBDeactivateColor {
            get {
                return keyboardRgbDeactivateColorText;
            }
            set {
                if (value == keyboardRgbDeactivateColorText) {
                    return;
                }
                try {
                    keyboardRgbDeactivateColor = System.Drawing.ColorTranslator.FromHtml(value);
                    keyboardRgbDeactivateColorText = value;
                    yyb(ResourceStringTable.GetString(1685336046));
                } catch {
                    keyboardRgbDeactivateColor = System.Drawing.Color.Red;
                }
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("Email")]
        public string Email {
            get {
                return email;
            }
            set {
                email = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("Password")]
        [System.Text.Json.Serialization.JsonConverter(typeof(ProtectedStringJsonConverter))]
        public string Password {
            get {
                return password;
            }
            set {
                password = value;
            }
        }

        /// <summary>
        /// Set to true by LoadSettings on a first run without a settings file.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("RememberLogin")]
        public bool RememberLogin {
            get {
                return rememberLogin;
            }
            set {
                rememberLogin = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("AuroraVersion")]
        public string AuroraVersion {
            get {
                return auroraVersion;
            }
            set {
                auroraVersion = value;
            }
        }

        /// <summary>
        /// Forced to false on every load when AppPaths.ahtb is set, as are ScanInstalledGames and
        /// EnableHardwareAcceleration.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("UseProcessWatcher")]
        public bool UseProcessWatcher {
            get {
                return useProcessWatcher;
            }
            set {
                useProcessWatcher = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("AutoDownloadOfflineTrainers")]
        public bool AutoDownloadOfflineTrainers {
            get {
                return autoDownloadOfflineTrainers;
            }
            set {
                autoDownloadOfflineTrainers = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("HideGlobalSearchButton")]
        public bool HideGlobalSearchButton {
            get {
                return hideGlobalSearchButton;
            }
            set {
                if (value == hideGlobalSearchButton) {
                    return;
                }
                hideGlobalSearchButton = value;
                yyb(ResourceStringTable.GetString(1685335823));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ExpandFavoriteList")]
        public bool ExpandFavoriteList {
            get {
                return expandFavoriteList;
            }
            set {
                if (value == expandFavoriteList) {
                    return;
                }
                expandFavoriteList = value;
                yyb(ResourceStringTable.GetString(1685335848));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("HideFavoriteExpandButton")]
        public bool HideFavoriteExpandButton {
            get {
                return hideFavoriteExpandButton;
            }
            set {
                if (value == hideFavoriteExpandButton) {
                    return;
                }
                hideFavoriteExpandButton = value;
                yyb(ResourceStringTable.GetString(1685335857));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("HideCosmosButton")]
        public bool HideCosmosButton {
            get {
                return hideCosmosButton;
            }
            set {
                if (value == hideCosmosButton) {
                    return;
                }
                hideCosmosButton = value;
                yyb(ResourceStringTable.GetString(1685335888));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("EnableNavigationSystem")]
        public bool EnableNavigationSystem {
            get {
                return enableNavigationSystem;
            }
            set {
                if (value == enableNavigationSystem) {
                    return;
                }
                enableNavigationSystem = value;
                yyb(ResourceStringTable.GetString(1685335931));
            }
        }

        /// <summary>
        /// Switching this off after loading calls ProgressTracker.CompleteFlaggedAsync(true) before yyb; switching it
        /// on, or any change made while the file is being read, only stores the value.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("EnableTimedEvents")]
        public bool EnableTimedEvents {
            get {
                return enableTimedEvents;
            }
            set {
                if (value == enableTimedEvents) {
                    return;
                }
                enableTimedEvents = value;
                if (settingsLoaded && !value) {
                    ProgressTracker.CompleteFlaggedAsync(true);
                }
                yyb(ResourceStringTable.GetString(1685334148));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("TrainerViewMode")]
        public TrainerViewMode TrainerViewMode {
            get {
                return trainerViewMode;
            }
            set {
                if (value == trainerViewMode) {
                    return;
                }
                trainerViewMode = value;
                yyb(ResourceStringTable.GetString(1685334188));
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ScanInstalledGames")]
        public bool ScanInstalledGames {
            get {
                return scanInstalledGames;
            }
            set {
                scanInstalledGames = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("FreeUserWelcomeMessageShown")]
        public bool FreeUserWelcomeMessageShown {
            get {
                return freeUserWelcomeMessageShown;
            }
            set {
                freeUserWelcomeMessageShown = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("RememberActivatedCheatsNoticeShown")]
        public bool RememberActivatedCheatsNoticeShown {
            get {
                return rememberActivatedCheatsNoticeShown;
            }
            set {
                if (value == rememberActivatedCheatsNoticeShown) {
                    return;
                }
                rememberActivatedCheatsNoticeShown = value;
                yyb(ResourceStringTable.GetString(1685334198));
            }
        }

        /// <summary>
        /// A List, so the same entry can appear more than once.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("IgnoredInstalledGames")]
        public System.Collections.Generic.List<string> IgnoredInstalledGames {
            get {
                return ignoredInstalledGames;
            }
            set {
                ignoredInstalledGames = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("TrainerPageSortBySelectedIndex")]
        public int TrainerPageSortBySelectedIndex {
            get {
                return trainerPageSortBySelectedIndex;
            }
            set {
                trainerPageSortBySelectedIndex = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("TrainerPageTabSelectedIndex")]
        public int TrainerPageTabSelectedIndex {
            get {
                return trainerPageTabSelectedIndex;
            }
            set {
                trainerPageTabSelectedIndex = value;
            }
        }

        /// <summary>
        /// Forced to 1 on every load when AppPaths.ahtb is set.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("StartupPageIndex")]
        public int StartupPageIndex {
            get {
                return startupPageIndex;
            }
            set {
                startupPageIndex = value;
            }
        }

        /// <summary>
        /// Read by SortFavoriteTrainers: 1, 2 and 3 choose a sort, while 0 (the default) and any
        /// other value leave the current order.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("FavoriteTrainersOrder")]
        public int FavoriteTrainersOrder {
            get {
                return favoriteTrainersOrder;
            }
            set {
                favoriteTrainersOrder = value;
            }
        }

        /// <summary>
        /// After loading, a change is passed to FontSettings.agdh before yyb; during loading only
        /// the field changes, so a stored size does not reach FontSettings.agdh through this
        /// setter.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("GlobalFontSize")]
        public int GlobalFontSize {
            get {
                return globalFontSize;
            }
            set {
                if (value == globalFontSize) {
                    return;
                }
                globalFontSize = value;
                if (settingsLoaded) {
                    FontSettings.agdh(new System.Nullable<int>(value), null);
                }
                yyb(ResourceStringTable.GetString(1685349902));
            }
        }

        /// <summary>
        /// After loading, switching this on registers a scheduled task named
        /// ResourceStringTable.GetString(1685336824) with CreateOrUpdate, so repeating it replaces the task rather
        /// than adding a second one. If registration fails, the message goes to AppPaths.ahuf and
        /// the setter returns without storing true. Switching it off looks the task up and deletes
        /// it, ignores errors and always stores false. During deserialization only the field
        /// changes, so no task is created or removed.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("AutostartWithWindows")]
        public bool AutostartWithWindows {
            get {
                return autostartWithWindows;
            }
            set {
                if (value == autostartWithWindows) {
                    return;
                }
                if (settingsLoaded) {
                    if (value) {
                        try {
                            using (Microsoft.Win32.TaskScheduler.TaskService taskService = new Microsoft.Win32.TaskScheduler.TaskService()) {
                                Microsoft.Win32.TaskScheduler.TaskDefinition task = taskService.NewTask();
                                task.Principal.RunLevel = Microsoft.Win32.TaskScheduler.TaskRunLevel.Highest;
                                task.RegistrationInfo.Description = ResourceStringTable.GetString(1685334255);
                                task.Settings.Compatibility = Microsoft.Win32.TaskScheduler.TaskCompatibility.V2_3;
                                // In this library, an ExecutionTimeLimit of TimeSpan.Zero means no
                                // limit, so the started process is not stopped after a set run
                                // time.
                                task.Settings.ExecutionTimeLimit = System.TimeSpan.Zero;
                                task.Settings.RestartInterval = System.TimeSpan.FromMinutes(1d);
                                task.Settings.RestartCount = 3;
                                task.Settings.StopIfGoingOnBatteries = false;
                                task.Settings.DisallowStartIfOnBatteries = false;
                                // The logon trigger is tied to the current Windows account, and
                                // the task is registered for that same account with an interactive
                                // token, so it starts only when that user logs on.
                                Microsoft.Win32.TaskScheduler.LogonTrigger trigger = new Microsoft.Win32.TaskScheduler.LogonTrigger() { UserId = System.Security.Principal.WindowsIdentity.GetCurrent().Name };
                                trigger.Enabled = true;
                                task.Triggers.Add(trigger);
                                // AppPaths.ahte is wrapped in the same ResourceStringTable.GetString(1685347520)
                                // string on both sides, and AppPaths.ahtf, or an empty string when
                                // it is null, becomes the working directory.
                                string executable = ResourceStringTable.GetString(1685347520) + AppPaths.ahte + ResourceStringTable.GetString(1685347520);
                                task.Actions.Add(new Microsoft.Win32.TaskScheduler.ExecAction(executable, null, AppPaths.ahtf ?? string.Empty));
                                taskService.RootFolder.RegisterTaskDefinition(ResourceStringTable.GetString(1685336824), task, Microsoft.Win32.TaskScheduler.TaskCreation.CreateOrUpdate, System.Security.Principal.WindowsIdentity.GetCurrent().Name, null, Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken, null);
                            }
                        } catch (System.Exception ex) {
                            AppPaths.ahuf(ResourceStringTable.GetString(1685334261) + ex.Message);
                            return;
                        }
                    } else {
                        try {
                            // A missing task is not an error: FindTask returns null and nothing is
                            // deleted.
                            Microsoft.Win32.TaskScheduler.Task existingTask = Microsoft.Win32.TaskScheduler.TaskService.Instance.FindTask(ResourceStringTable.GetString(1685336824), true);
                            if (existingTask != null) {
                                Microsoft.Win32.TaskScheduler.TaskService.Instance.RootFolder.DeleteTask(existingTask.Name, true);
                            }
                        } catch {
                        }
                    }
                }
                // Reached on every successful path, and always on the switch-off path because its
                // errors are swallowed.
                autostartWithWindows = value;
                yyb(ResourceStringTable.GetString(1685334051));
            }
        }

        /// <summary>
        /// Starts empty and is stored as given, with no check that the folder exists.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("SavegameBackupFolder")]
        public string SavegameBackupFolder {
            get {
                return savegameBackupFolder;
            }
            set {
                savegameBackupFolder = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("EnableSavegameProtection")]
        public bool EnableSavegameProtection {
            get {
                return enableSavegameProtection;
            }
            set {
                enableSavegameProtection = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("SavegameProtectionPlaySound")]
        public bool SavegameProtectionPlaySound {
            get {
                return savegameProtectionPlaySound;
            }
            set {
                savegameProtectionPlaySound = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("SavegameProtectedPlaySoundOnlyOnce")]
        public bool SavegameProtectedPlaySoundOnlyOnce {
            get {
                return savegameProtectedPlaySoundOnlyOnce;
            }
            set {
                savegameProtectedPlaySoundOnlyOnce = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("KeepLastAmountOfSavegameBackups")]
        public int KeepLastAmountOfSavegameBackups {
            get {
                return keepLastAmountOfSavegameBackups;
            }
            set {
                keepLastAmountOfSavegameBackups = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("MaxMbOfSavegameBackupsPerGame")]
        public int MaxMbOfSavegameBackupsPerGame {
            get {
                return maxMbOfSavegameBackupsPerGame;
            }
            set {
                maxMbOfSavegameBackupsPerGame = value;
            }
        }

        /// <summary>
        /// Switching this on after loading shows a MessageDialog.fdo box with an Ok choice before
        /// the value is stored; loading the value from the file shows nothing.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("AutoDeleteOldSavegameFiles")]
        public bool AutoDeleteOldSavegameFiles {
            get {
                return autoDeleteOldSavegameFiles;
            }
            set {
                if (value == autoDeleteOldSavegameFiles) {
                    return;
                }
                if (settingsLoaded && value) {
                    MessageDialog.fdo(ResourceStringTable.GetString(1685334094), dje_zS9FU8SZCBAM8Y2U7H5WV9FT25NNBKVESSM825TUDRFA53YA_ejd.Ok, null);
                }
                autoDeleteOldSavegameFiles = value;
                yyb(ResourceStringTable.GetString(1685334439));
            }
        }

        /// <summary>
        /// Defaults to 30, with no range check, so 0 or negative values from the file are kept as
        /// they are.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("DaysToKeepSavegameFiles")]
        public int DaysToKeepSavegameFiles {
            get {
                return daysToKeepSavegameFiles;
            }
            set {
                daysToKeepSavegameFiles = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("SavegameProtectionIgnoreList")]
        public System.Collections.Generic.List<int> SavegameProtectionIgnoreList {
            get {
                return savegameProtectionIgnoreList;
            }
            set {
                savegameProtectionIgnoreList = value;
            }
        }

        /// <summary>
        /// Built on each read; it navigates with PageNavigator.ajvk to SavegameInfo, passing an
        /// empty string.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public RelayCommand ShowSavegameProtectionInfo {
            get {
                return new RelayCommand(parameter => PageNavigator.ajvk<SavegameInfo>(string.Empty), null);
            }
        }

        /// <summary>
        /// Lists every VoiceSex2 value for binding, rebuilt on each read, in the order of the
        /// enum's numeric values.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Collections.Generic.IEnumerable<VoiceSex2> VoiceSexTypesValues {
            get {
                return System.Linq.Enumerable.Cast<VoiceSex2>(System.Enum.GetValues(typeof(VoiceSex2)));
            }
        }

        /// <summary>
        /// Lists every KeyboardManufacturer value the same way, in numeric order.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public System.Collections.Generic.IEnumerable<KeyboardManufacturer> KeyboardManufacturerValues {
            get {
                return System.Linq.Enumerable.Cast<KeyboardManufacturer>(System.Enum.GetValues(typeof(KeyboardManufacturer)));
            }
        }

        /// <summary>
        /// Run by TestVolumeCommand. When muted it shows one dialog. Otherwise it reads a registry
        /// value and shows another dialog when that value or its key is absent, since
        /// Registry.GetValue returns the null default in both cases. Registry errors are ignored.
        /// In every case it then calls EventHub.qvw with TrainerActivated and false.
        /// </summary>
        private void TestVolume(object parameter) {
            if (VolumeMuted) {
                MessageDialog.fdo(ResourceStringTable.GetString(1685334468), dje_zS9FU8SZCBAM8Y2U7H5WV9FT25NNBKVESSM825TUDRFA53YA_ejd.Ok, null);
            } else {
                try {
                    if (Microsoft.Win32.Registry.GetValue(ResourceStringTable.GetString(1685334281), ResourceStringTable.GetString(1685334339), null) == null) {
                        MessageDialog.fdo(ResourceStringTable.GetString(1685334359), dje_zS9FU8SZCBAM8Y2U7H5WV9FT25NNBKVESSM825TUDRFA53YA_ejd.Ok, null);
                    }
                } catch {
                }
            }
            EventHub.qvw(EventHub.aqw.TrainerActivated, false);
        }

        /// <summary>
        /// Stored in the settings file by number, so existing values must stay fixed when members
        /// are added.
        /// </summary>
        public enum VoiceSex2 : int {
            Male = 0,
            Female = 1,
        }

        /// <summary>
        /// Follows the same storage rule as VoiceSex2; KeyboardManufacturerValues offers these
        /// values for selection in numeric order.
        /// </summary>
        public enum KeyboardManufacturer : int {
            Corsair = 0,
            Logitech = 1,
            Razer = 2,
            Roccat = 3,
            SteelSeries = 4,
            Asus = 5,
        }
    }
}
