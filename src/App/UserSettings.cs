/*
 * Holds the user's persisted preferences as one shared view-model instance, reads it from an
 * indented JSON file and writes it back, and runs side effects when some settings change.
 * LoadSettings runs first: it may show Shift-held recovery dialogs, replaces the shared instance
 * with the deserialized file, applies overrides while SessionState.IsBusy is set, and finally sets
 * a static restored flag. Many setters check that flag, so values assigned during deserialization
 * are only stored, while the same assignment made later also touches Task Scheduler, fonts,
 * progress tracking or dialogs. SaveSettings serializes AppSettings back unless recovery chose to
 * discard this session's configuration. Theme, header color and header image setters keep WPF
 * brushes and resource dictionaries in step with their stored strings and bytes.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace App
{
    /// <summary>
    /// Every JSON-visible property maps to a fixed key through JsonPropertyName, while JsonIgnore
    /// members are derived state or commands rebuilt at runtime that never reach the file. Most
    /// setters that raise OnPropertyChanged return early on an equal value, so assigning the
    /// current value usually does nothing.
    /// </summary>
    public sealed class UserSettings : ViewModelBase
    {
        /// <summary>
        /// LoadSettings overwrites this with the deserialized object, so any reference taken from
        /// AppSettings before loading keeps pointing at the discarded default object.
        /// </summary>
        private static UserSettings? _instance;

        /// <summary>
        /// Creates a default instance on first access if none exists; if LoadSettings deserializes
        /// a JSON null, _instance becomes null and the next access creates fresh defaults.
        /// </summary>
        public static UserSettings AppSettings => _instance ?? (_instance = new UserSettings());

        /// <summary>
        /// Stays false while LoadSettings runs, including during deserialization, and is set once
        /// loading finishes or fails; the AvatarImage, EnableTimedEvents, GlobalFontSize,
        /// AutostartWithWindows and AutoDeleteOldSavegameFiles setters run their side effects only
        /// when it is true.
        /// </summary>
        private static bool _hasConfigurationBeenRestored;
        /// <summary>
        /// Set when the user, in the Shift recovery flow, answers No to the backup question;
        /// SaveSettings then returns without writing for the rest of the process.
        /// </summary>
        private static bool _nukeConfigurationBeforeSave;

        /// <summary>
        /// Picks the parent folder by SessionState.IsBusy: SessionState.AppDirectory when true,
        /// otherwise the roaming ApplicationData folder; both branches append the same fixed
        /// subfolder name.
        /// </summary>
        internal static string GetSettingsDirectory()
        {
            if (SessionState.IsBusy)
            {
                return Path.Combine(SessionState.AppDirectory, "Aurora");
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Aurora";
        }

        /// <summary>
        /// Same parent choice as GetSettingsDirectory, one level deeper in a savegame_backups
        /// subfolder; the IsBusy test is repeated here rather than reusing GetSettingsDirectory, so
        /// both must change together if the base location moves.
        /// </summary>
        public static string GetSettingsDataPath()
        {
            if (SessionState.IsBusy)
            {
                return Path.Combine(SessionState.AppDirectory, "Aurora", "savegame_backups");
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Aurora\\savegame_backups";
        }

        /// <summary>
        /// Resolved on every call, so the path follows SessionState.IsBusy at that moment and can
        /// differ between a load and a later save.
        /// </summary>
        private static string GetConfigurationFilePath() => Path.Combine(GetSettingsDirectory(), "config.json");

        /// <summary>
        /// Holding either Shift key while this runs opens a chain of up to three questions: reset
        /// to defaults, else turn off hardware acceleration, else reset window position and size.
        /// Any exception inside the try block is logged and leaves the previous instance in place,
        /// and the restored flag ends up set on every path, including the early return of a reset.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                // Becomes true only when no config file exists and no reset was asked for, since a
                // reset returns before it is read.
                var skipLoadingConfiguration = false;
                // Checked once up front; both the backup copy and the missing-file decision use
                // this snapshot.
                bool configurationFileExists = File.Exists(GetConfigurationFilePath());
                var resetConfiguration = false;
                var shiftPressedAndComsicModeEnabled = false;
                var resetWindowLocationAndSize = false;

                // Keyboard.IsKeyDown reads the key state at this instant, so Shift has to be held
                // while LoadSettings executes for the recovery dialogs to appear.
                if (
                    Keyboard.IsKeyDown(Key.LeftShift) ||
                    Keyboard.IsKeyDown(Key.RightShift)
                   )
                {
                    // First question: Yes starts a full reset, No falls through to the two lighter
                    // recovery options further down.
                    var result = MessageBox.Show(Localization.Resources.Aurora_Message_ConfigurationInitializationRecoverySafetyBackup, Localization.Resources.Miscellaneous_Confirmation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly);
                    if (result == MessageBoxResult.Yes)
                    {
                        resetConfiguration = true;
                        // Second question decides the fate of the existing file: No sets
                        // _nukeConfigurationBeforeSave so nothing is saved this session, Yes keeps
                        // saving enabled and leads to the backup copy below.
                        _nukeConfigurationBeforeSave = MessageBox.Show(Localization.Resources.Aurora_Message_NewConfigurationCreateSafetyBackup, Localization.Resources.Miscellaneous_Confirmation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.No;
                        if (!_nukeConfigurationBeforeSave && configurationFileExists)
                        {
                            // Copies config.json to config.json.<stamp>.bak, where the stamp is a
                            // 14-digit local yyyyMMddHHmmss time in invariant culture; overwrite
                            // is true, so two resets within the same second share one backup.
                            // After this the next SaveSettings writes the reset values over
                            // config.json.
                            File.Copy(GetConfigurationFilePath(), GetConfigurationFilePath() + "." + DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture) + ".bak", true);
                        }
                    }
                    else if (MessageBox.Show(Localization.Resources.Aurora_Message_ConfigurationInitializationRecoveryReset, Localization.Resources.Aurora_Message_ConfigurationInitializationRecovery_Title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes)
                    {
                        // Only recorded here; hardware acceleration is switched off after the file
                        // has been deserialized, so the stored value cannot overwrite this choice.
                        shiftPressedAndComsicModeEnabled = true;
                    }
                    else if (MessageBox.Show(Localization.Resources.Aurora_Message_ConfigurationInitializationRecoveryPressKeys, Localization.Resources.SafeMode, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes)
                    {
                        // Applied after deserialization so the stored window geometry is replaced
                        // by the defaults: top-left at 0,0 with a 1310 by 910 size.
                        resetWindowLocationAndSize = true;
                    }
                }

                var configurationPath = GetConfigurationFilePath();
                // Two cases meet here: a requested reset returns early without reading the file,
                // while a missing file continues below with defaults and skipLoadingConfiguration
                // set.
                if (resetConfiguration || !configurationFileExists)
                {
                    if (resetConfiguration)
                    {
                        // The reset path never deserializes, so it works on the instance
                        // AppSettings returns, which is the default object created on first access
                        // unless one existed already; with empty header colors the brushes are
                        // resolved from theme resources.
                        AppSettings.RefreshHeaderBrushes();
                        AppSettings.IsNewUser = true;
                        if (shiftPressedAndComsicModeEnabled)
                        {
                            AppSettings.EnableHardwareAcceleration = false;
                        }
                        // Called before _hasConfigurationBeenRestored is set, so the busy-mode
                        // overrides only store their values here and EnableTimedEvents turning
                        // false does not reach ProgressTracker.
                        ApplyCosmosModeConfigurationIfNeeded();
                        _hasConfigurationBeenRestored = true;
                        SessionState.LogInfo(Localization.Resources.Aurora_Message_ConfigurationSuccessfullyLoaded);
                        // Returns before the final assignment at the end of the method, which is
                        // why the restored flag is set just above.
                        return;
                    }
                    skipLoadingConfiguration = true;
                }

                if (!skipLoadingConfiguration)
                {
#pragma warning disable IL2026
                    // Replaces the shared instance with a new object built from the file; each
                    // JSON property runs its setter on that object while the restored flag is
                    // still false. IL2026 is the trimming warning for reflection-based
                    // serialization and is suppressed only around this call. If parsing throws,
                    // the assignment never happens and _instance keeps its previous value.
                    _instance = JsonSerializer.Deserialize<UserSettings>(File.ReadAllBytes(configurationPath));
#pragma warning restore IL2026
                }
                else
                {
                    // No file yet: the default instance is kept, marked as a new user with
                    // RememberLogin on, and these values reach disk at the next SaveSettings.
                    AppSettings.IsNewUser = true;
                    AppSettings.RememberLogin = true;
                }

                // Runs after deserialization so the busy-mode overrides win over values read from
                // the file.
                ApplyCosmosModeConfigurationIfNeeded();

                if (shiftPressedAndComsicModeEnabled)
                {
                    AppSettings.EnableHardwareAcceleration = false;
                }
                if (resetWindowLocationAndSize)
                {
                    AppSettings.MainWindowTop = 0;
                    AppSettings.MainWindowLeft = 0;
                    AppSettings.MainWindowHeight = 910;
                    AppSettings.MainWindowWidth = 1310;
                }

                SessionState.LogInfo(Localization.Resources.Aurora_Message_ConfigurationSuccessfullyLoaded);
            }
            catch (Exception ex)
            {
                // Logs only the exception message, not the stack trace; the previous instance
                // stays in use and the restored flag is still set below.
                SessionState.LogInfo(Localization.Resources.Aurora_Message_ConfigurationSuccessfullyLoaded_Exception + ex.Message);
            }

            _hasConfigurationBeenRestored = true;
        }

        /// <summary>
        /// While SessionState.IsBusy is true, forces hardware acceleration, the process watcher,
        /// installed-game scanning and timed events off, sets Volume to 0 (so VolumeMuted becomes
        /// true) and StartupPageIndex to 1. The values go through the normal setters, so if saving
        /// is enabled they are written to config.json at the next SaveSettings.
        /// </summary>
        private static void ApplyCosmosModeConfigurationIfNeeded()
        {
            if (SessionState.IsBusy)
            {
                AppSettings.EnableHardwareAcceleration = false;
                AppSettings.UseProcessWatcher = false;
                AppSettings.Volume = 0;
                AppSettings.StartupPageIndex = 1;
                AppSettings.ScanInstalledGames = false;
                AppSettings.EnableTimedEvents = false;
            }
        }

        /// <summary>
        /// Reorders FavoriteTrainers by FavoriteTrainersOrder: 1 sorts GameName ascending, 2
        /// descending, 3 by LastAccessed newest first, and any other value leaves the order
        /// untouched. string.CompareTo is culture-sensitive, so name order follows the current
        /// culture.
        /// </summary>
        public static void SortFavoriteTrainers()
        {
            // Sorting a copy and then moving items keeps the same ObservableCollection instance,
            // so bound views receive Move notifications and keep their source.
            var trainerList = new List<TrainerEntry>(AppSettings.FavoriteTrainers);

            if (AppSettings.FavoriteTrainersOrder == 1)
            {
                trainerList.Sort((a, b) => a.GameName.CompareTo(b.GameName));
            }
            else if (AppSettings.FavoriteTrainersOrder == 2)
            {
                trainerList.Sort((a, b) => b.GameName.CompareTo(a.GameName));
            }
            else if (AppSettings.FavoriteTrainersOrder == 3)
            {
                // Comparing b against a reverses the order, putting the most recently accessed
                // entry first.
                trainerList.Sort((a, b) => b.LastAccessed.CompareTo(a.LastAccessed));
            }
            else
            {
                return;
            }

            // Each pass moves the item that belongs at position i from wherever it currently is;
            // positions before i are already final. Example: [C, A, B] with order 1 sorts to [A,
            // B, C]; i=0 moves A from 1 to 0 giving [A, C, B], i=1 moves B from 2 to 1 giving [A,
            // B, C], i=2 leaves C at 2. IndexOf scans the collection each pass, so the loop is
            // quadratic in the number of favorites.
            for (int i = 0; i < trainerList.Count; i++)
            {
                AppSettings.FavoriteTrainers.Move(AppSettings.FavoriteTrainers.IndexOf(trainerList[i]), i);
            }
        }

        /// <summary>
        /// Writes AppSettings as indented UTF-8 JSON to config.json, creating the folder first, and
        /// does nothing at all when the recovery flow chose not to keep a backup. Failures are
        /// logged with the current time and the full exception, and a failure while logging is
        /// swallowed, so a failed save does not throw to the caller.
        /// </summary>
        public static void SaveSettings()
        {
            if (_nukeConfigurationBeforeSave)
            {
                return;
            }

            try
            {
                // CreateDirectory does nothing when the folder already exists and creates any
                // missing parent folders.
                Directory.CreateDirectory(GetSettingsDirectory());

                var path = GetConfigurationFilePath();
                // A fresh options object is built per save with no converters added, so only
                // property-level converter attributes change the JSON form; VoiceSexTypes and
                // KeyboardRGBManufacturer, which have none, are written as numbers.
                var serialized = JsonSerializer.SerializeToUtf8Bytes(AppSettings, new JsonSerializerOptions()
                {
                    WriteIndented = true
                });

                File.WriteAllBytes(path, serialized);

                SessionState.LogInfo(Localization.Resources.Aurora_Message_ConfigurationSuccessfullySaved);
                return;
            }
            catch (Exception ex)
            {
                try
                {
                    SessionState.LogInfo(Localization.Resources.Aurora_Message_ConfigurationSaveError + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) + Localization.Resources.Aurora_Message_ConfigurationSaveError_Stacktrace + ex);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Each get builds a new RelayCommand that opens Explorer with config.json selected, or
        /// shows an information box when the file does not exist yet, for example before the first
        /// save. Errors from starting Explorer are ignored.
        /// </summary>
        [JsonIgnore]
        public RelayCommand OpenSettingsFolder
        {
            get
            {
                return new RelayCommand(_ =>
                {
                    var configFile = GetConfigurationFilePath();
                    if (!File.Exists(configFile))
                    {
                        MessageBox.Show(Localization.Resources.SettingsTab_Message_ConfigurationFileNotFound, Localization.Resources.SettingsTab_Message_ConfigurationFileNotFound_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    try
                    {
                        // The /select, switch with the quoted path opens the containing folder and
                        // highlights the file; the quotes keep paths with spaces in one argument.
                        Process.Start(new ProcessStartInfo("explorer.exe", "/select, \"" + configFile + "\"") { UseShellExecute = true });
                    }
                    catch { }
                }, null);
            }
        }

        #region General App Configuration

        /// <summary>
        /// The setter replaces the whole dictionary and raises no change notification, so bindings
        /// do not see a new dictionary assigned from code.
        /// </summary>
        [JsonPropertyName("OfflineTrainersIndex")]
        public Dictionary<string, string> OfflineTrainersIndex
        {
            get => _OfflineTrainersIndex;
            set => _OfflineTrainersIndex = value;
        }

        Dictionary<string, string> _OfflineTrainersIndex = new();

        /// <summary>
        /// Set to true by LoadSettings when the configuration is reset or no file exists; this
        /// setter raises no change notification.
        /// </summary>
        [JsonPropertyName("IsNewUser")]
        public bool IsNewUser
        {
            get => _IsNewUser;
            set => _IsNewUser = value;
        }
        private bool _IsNewUser = false;

        /// <summary>
        /// This and most boolean settings below share one pattern: an equal value returns at once,
        /// otherwise the field is stored and PropertyChanged is raised, so bindings refresh only on
        /// real changes.
        /// </summary>
        [JsonPropertyName("TextToSpeech")]
        public bool TextToSpeech
        {
            get => _TextToSpeech;
            set
            {
                if (value == _TextToSpeech) return;
                _TextToSpeech = value;
                OnPropertyChanged("TextToSpeech");
            }
        }
        private bool _TextToSpeech = false;

        [JsonPropertyName("IncludePreviewVersions")]
        public bool IncludePreviewVersions
        {
            get => _IncludePreviewVersions;
            set
            {
                if (value == _IncludePreviewVersions) return;
                _IncludePreviewVersions = value;
                OnPropertyChanged(nameof(IncludePreviewVersions));
            }
        }
        private bool _IncludePreviewVersions = false;

        [JsonPropertyName("ShowHomepageSponsor")]
        public bool ShowHomepageSponsor
        {
            get => _ShowHomepageSponsor;
            set
            {
                if (value == _ShowHomepageSponsor) return;
                _ShowHomepageSponsor = value;
                OnPropertyChanged(nameof(ShowHomepageSponsor));
            }
        }
        private bool _ShowHomepageSponsor = true;

        [JsonPropertyName("ShowGiveaways")]
        public bool ShowGiveaways
        {
            get => _ShowGiveaways;
            set
            {
                if (value == _ShowGiveaways) return;
                _ShowGiveaways = value;
                OnPropertyChanged(nameof(ShowGiveaways));
            }
        }
        private bool _ShowGiveaways = true;

        [JsonPropertyName("MinimizeToTray")]
        public bool MinimizeToTray
        {
            get => _MinimizeToTray;
            set
            {
                if (value == _MinimizeToTray) return;
                _MinimizeToTray = value;
                OnPropertyChanged(nameof(MinimizeToTray));
            }
        }
        private bool _MinimizeToTray = false;

        [JsonPropertyName("MinimizeToTrayUsingMinimizeButton")]
        public bool MinimizeToTrayUsingMinimizeButton
        {
            get => _MinimizeToTrayUsingMinimizeButton;
            set
            {
                if (value == _MinimizeToTrayUsingMinimizeButton) return;
                _MinimizeToTrayUsingMinimizeButton = value;
                OnPropertyChanged(nameof(MinimizeToTrayUsingMinimizeButton));
            }
        }
        private bool _MinimizeToTrayUsingMinimizeButton = true;

        /// <summary>
        /// Also read by UpdateWindowTheme, which reapplies the window theme to the main window when
        /// this is on.
        /// </summary>
        [JsonPropertyName("UseMicaEffect")]
        public bool UseMicaEffect
        {
            get => _UseMicaEffect;
            set
            {
                if (value == _UseMicaEffect) return;
                _UseMicaEffect = value;
                OnPropertyChanged(nameof(UseMicaEffect));
            }
        }
        private bool _UseMicaEffect = false;

        /// <summary>
        /// No equality check and no notification: the value is only stored.
        /// </summary>
        [JsonPropertyName("StartInBackground")]
        public bool StartInBackground
        {
            get => _StartInBackground;
            set
            {
                _StartInBackground = value;
            }
        }
        private bool _StartInBackground = false;

        /// <summary>
        /// Replaced wholesale when deserialized; SortFavoriteTrainers later rearranges this same
        /// instance in place.
        /// </summary>
        [JsonPropertyName("FavoriteTrainers")]
        public ObservableCollection<TrainerEntry> FavoriteTrainers
        {
            get => _FavoriteTrainers;
            set => _FavoriteTrainers = value;
        }
        private ObservableCollection<TrainerEntry> _FavoriteTrainers = new();

        /// <summary>
        /// A plain List&lt;int&gt; allows duplicate entries and Contains scans it linearly.
        /// </summary>
        [JsonPropertyName("ProcessWatcherIgnoreList")]
        public List<int> ProcessWatcherIgnoreList
        {
            get => _ProcessWatcherIgnoreList;
            set => _ProcessWatcherIgnoreList = value;
        }
        private List<int> _ProcessWatcherIgnoreList = new();

        [JsonPropertyName("RecentGames")]
        public ObservableCollection<GameProfile> RecentGames
        {
            get => _RecentGames;
            set => _RecentGames = value;
        }
        private ObservableCollection<GameProfile> _RecentGames = new();

        /// <summary>
        /// Each int key holds one DistributionPlatform, so storing a key again replaces its earlier
        /// choice.
        /// </summary>
        [JsonPropertyName("TrainerListDistributionChoice")]
        public Dictionary<int, DistributionPlatform> TrainerListDistributionChoice
        {
            get => _TrainerListDistributionChoice;
            set => _TrainerListDistributionChoice = value;
        }
        private Dictionary<int, DistributionPlatform> _TrainerListDistributionChoice = new();

        [JsonPropertyName("StandaloneTrainerDirectories")]
        public ObservableCollection<string> StandaloneTrainerDirectories
        {
            get => _StandaloneTrainerDirectories;
            set => _StandaloneTrainerDirectories = value;
        }
        private ObservableCollection<string> _StandaloneTrainerDirectories = new();

        /// <summary>
        /// A HashSet keeps each Guid once, so adding an already ignored message has no effect.
        /// </summary>
        [JsonPropertyName("IgnoredMessages")]
        public HashSet<Guid> IgnoredMessages
        {
            get => _IgnoredMessages;
            set => _IgnoredMessages = value;
        }
        private HashSet<Guid> _IgnoredMessages = new();

        /// <summary>
        /// A changed value is passed to ProgressTracker.CompleteByValueAsync and notifications are
        /// raised for Volume and VolumeIconToUse. The setter does not check the restored flag, so
        /// that call also happens during deserialization whenever the stored volume differs from
        /// the 0.5 default.
        /// </summary>
        [JsonPropertyName("Volume")]
        public double Volume
        {
            get => _Volume;
            set
            {
                if (value == _Volume) return;

                _Volume = value;
                ProgressTracker.CompleteByValueAsync(value);
                OnPropertyChanged(nameof(Volume));
                OnPropertyChanged("VolumeIconToUse");
            }
        }
        private double _Volume = 0.5;

        /// <summary>
        /// Exact comparison with 0: a volume of 0.001 counts as not muted. No notification is
        /// raised for this property itself, only for Volume.
        /// </summary>
        [JsonIgnore]
        public bool VolumeMuted => Volume == 0;

        /// <summary>
        /// A new command object is created on each get.
        /// </summary>
        [JsonIgnore]
        public RelayCommand TestVolumeCommand => new RelayCommand(TestVolumeCommand_Callback, null);

        /// <summary>
        /// When muted, shows the muted notice; otherwise shows the test hint only while the
        /// registry value DidShowVolumeTestHintV2 is absent under the current user's software key.
        /// Registry.GetValue returns the supplied default null both for a missing key and a missing
        /// value, and registry errors are ignored. EventNotifier.SystemNotification is then called
        /// with TrainerActivated and false in both branches.
        /// </summary>
        private void TestVolumeCommand_Callback(object obj)
        {
            if (VolumeMuted)
            {
                ConverterLoaders.TryGetValueAsync(Localization.Resources.SettingsTab_Message_VolumeMuted, DialogChoice.Ok, null);
            }
            else
            {
                try
                {
                    if (Registry.GetValue("HKEY_CURRENT_USER\\Software\\Aurora", "DidShowVolumeTestHintV2", null) == null)
                    {
                        ConverterLoaders.TryGetValueAsync(Localization.Resources.SettingsTab_Message_VolumeTest, DialogChoice.Ok, null);
                    }
                }
                catch { }
            }

            EventNotifier.SystemNotification(EventNotifier.NativeHandle.TrainerActivated, false);
        }

        /// <summary>
        /// Window geometry is stored without notification; the Shift recovery reset writes the same
        /// 1310 by 910 size at 0,0 that these field defaults hold.
        /// </summary>
        [JsonPropertyName("MainWindowHeight")]
        public double MainWindowHeight
        {
            get => _MainWindowHeight;
            set => _MainWindowHeight = value;
        }
        private double _MainWindowHeight = 910;

        [JsonPropertyName("MainWindowWidth")]
        public double MainWindowWidth
        {
            get => _MainWindowWidth;
            set => _MainWindowWidth = value;
        }
        private double _MainWindowWidth = 1310;

        [JsonPropertyName("MainWindowTop")]
        public double MainWindowTop
        {
            get => _MainWindowTop;
            set => _MainWindowTop = value;
        }
        private double _MainWindowTop = 0;

        [JsonPropertyName("MainWindowLeft")]
        public double MainWindowLeft
        {
            get => _MainWindowLeft;
            set => _MainWindowLeft = value;
        }
        private double _MainWindowLeft = 0;

        [JsonPropertyName("LastReadMessage")]
        public string LastReadMessage
        {
            get => _LastReadMessage;
            set => _LastReadMessage = value;
        }
        private string _LastReadMessage = string.Empty;

        /// <summary>
        /// JsonIgnore keeps this out of config.json, so it starts false on every launch.
        /// </summary>
        [JsonIgnore]
        public bool HasUnreadMessage
        {
            get => _HasUnreadMessage;
            set
            {
                if (value == _HasUnreadMessage) return;
                _HasUnreadMessage = value;
                OnPropertyChanged(nameof(HasUnreadMessage));
            }
        }
        private bool _HasUnreadMessage = false;

        /// <summary>
        /// Serialized through KeyGestureJsonConverter and defaulting to Ctrl+M. KeyGesture does not
        /// overload ==, so the equality check compares references and a new but identical gesture
        /// still raises a change.
        /// </summary>
        [JsonPropertyName("MuteTrainerHotkey")]
        [JsonConverter(typeof(KeyGestureJsonConverter))]
        public KeyGesture MuteTrainerHotkey
        {
            get => _MuteTrainerHotkey;
            set
            {
                if (value == _MuteTrainerHotkey) return;
                _MuteTrainerHotkey = value;
                OnPropertyChanged(nameof(MuteTrainerHotkey));
            }
        }
        private KeyGesture _MuteTrainerHotkey = new KeyGesture(Key.M, ModifierKeys.Control);

        [JsonPropertyName("ActivateTrainerHotkey")]
        [JsonConverter(typeof(KeyGestureJsonConverter))]
        public KeyGesture ActivateTrainerHotkey
        {
            get => _ActivateTrainerHotkey;
            set
            {
                if (value == _ActivateTrainerHotkey) return;
                _ActivateTrainerHotkey = value;
                OnPropertyChanged(nameof(ActivateTrainerHotkey));
            }
        }
        private KeyGesture _ActivateTrainerHotkey = new KeyGesture(Key.F1, ModifierKeys.None);

        [JsonPropertyName("DefaultStartingHotkey")]
        [JsonConverter(typeof(KeyGestureJsonConverter))]
        public KeyGesture DefaultStartingHotkey
        {
            get => _DefaultStartingHotkey;
            set
            {
                if (value == _DefaultStartingHotkey) return;
                _DefaultStartingHotkey = value;
                OnPropertyChanged(nameof(DefaultStartingHotkey));
            }
        }
        private KeyGesture _DefaultStartingHotkey = new KeyGesture(Key.NumPad1, ModifierKeys.None);

        [JsonPropertyName("HotkeysMutedAtStart")]
        public bool HotkeysMutedAtStart
        {
            get => _HotkeysMutedAtStart;
            set => _HotkeysMutedAtStart = value;
        }
        private bool _HotkeysMutedAtStart = false;

        /// <summary>
        /// Unlike the boolean settings, this setter raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        [JsonPropertyName("ControllerToggleKey")]
        public ControllerButton ControllerToggleKey
        {
            get => _ControllerToggleKey;
            set { _ControllerToggleKey = value; OnPropertyChanged(nameof(ControllerToggleKey)); }
        }
        private ControllerButton _ControllerToggleKey = ControllerButton.LeftThumb;

        [JsonPropertyName("AutoCenterMainWindowOnStart")]
        public bool AutoCenterMainWindowOnStart
        {
            get => _AutoCenterMainWindowOnStart;
            set => _AutoCenterMainWindowOnStart = value;
        }
        private bool _AutoCenterMainWindowOnStart = false;

        [JsonPropertyName("MaximizeMainWindowOnStart")]
        public bool MaximizeMainWindowOnStart
        {
            get => _MaximizeMainWindowOnStart;
            set => _MaximizeMainWindowOnStart = value;
        }
        private bool _MaximizeMainWindowOnStart = false;

        /// <summary>
        /// Assigning the current value still refreshes the header brushes. A real change raises the
        /// notification, rebuilds the merged resource dictionaries for Dark or Light, and then
        /// refreshes brushes so empty header colors pick up the new theme's resources. This setter
        /// also runs during deserialization, so a stored false rebuilds the dictionaries while
        /// loading.
        /// </summary>
        [JsonPropertyName("UseDarkMode")]
        public bool UseDarkMode
        {
            get => _UseDarkMode;
            set
            {
                if (value == _UseDarkMode)
                {
                    RefreshHeaderBrushes();
                    return;
                }
                _UseDarkMode = value;
                OnPropertyChanged(nameof(UseDarkMode));
                UpdateWindowTheme(value ? ThemeMode.Dark : ThemeMode.Light);
                RefreshHeaderBrushes();
            }
        }
        private bool _UseDarkMode = true;

        [JsonPropertyName("IncludeThirdParty")]
        public bool IncludeThirdParty
        {
            get => _IncludeThirdParty;
            set
            {
                if (value == _IncludeThirdParty) return;
                _IncludeThirdParty = value;
                OnPropertyChanged(nameof(IncludeThirdParty));
            }
        }
        private bool _IncludeThirdParty = false;

        /// <summary>
        /// For each header color that is empty, the brush is re-read from the application resources
        /// under a key from ResourceStringTable, while custom colors keep the brush their setter
        /// built. A missing or empty header image clears the displayed image. All four internal
        /// properties are then announced because their own setters raise nothing. FindResource
        /// throws when a key is not found, and the cast requires a SolidColorBrush.
        /// </summary>
        internal void RefreshHeaderBrushes()
        {
            if (string.IsNullOrEmpty(HeaderBackgroundColor))
            {
                HeaderBackgroundBrushInternal = (SolidColorBrush)Application.Current.FindResource(ResourceStringTable.GetString(105024223));
            }
            if (string.IsNullOrEmpty(HeaderForegroundColor))
            {
                HeaderForegroundBrushInternal = (SolidColorBrush)Application.Current.FindResource(ResourceStringTable.GetString(105024002));
            }
            if (string.IsNullOrEmpty(HeaderForegroundColorOrange))
            {
                HeaderForegroundOrangeBrushInternal = (SolidColorBrush)Application.Current.FindResource(ResourceStringTable.GetString(105024021));
            }
            if (HeaderBackgroundImage == null || HeaderBackgroundImage.Length == 0)
            {
                HeaderBackgroundImageInternal = null;
            }
            OnPropertyChanged(nameof(HeaderBackgroundBrushInternal));
            OnPropertyChanged(nameof(HeaderForegroundBrushInternal));
            OnPropertyChanged(nameof(HeaderForegroundOrangeBrushInternal));
            OnPropertyChanged(nameof(HeaderBackgroundImageInternal));
        }

        /// <summary>
        /// Clears every merged dictionary of the application and adds three in order: a theme
        /// dictionary whose URI embeds the enum name Dark or Light, a fixed dictionary, and a
        /// second theme-dependent one chosen by the dark flag. In WPF lookup a later merged
        /// dictionary wins on duplicate keys, so this order decides which resources apply, and the
        /// Clear call also drops any dictionary merged elsewhere.
        /// </summary>
        private static void UpdateWindowTheme(ThemeMode theme)
        {
            Application.Current.Resources.MergedDictionaries.Clear();

            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri($"{ResourceStringTable.GetString(105022918)}{theme}{ResourceStringTable.GetString(105022975)}", UriKind.RelativeOrAbsolute)
            });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(ResourceStringTable.GetString(105022731), UriKind.RelativeOrAbsolute)
            });

            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(ResourceStringTable.GetString(105022794) + (theme == ThemeMode.Dark ? ResourceStringTable.GetString(105022823) : ResourceStringTable.GetString(105022804)) + ResourceStringTable.GetString(105022975), UriKind.Relative)
            });

            // With the window effect on and a main window present, the window theme is applied
            // again after the resources change.
            if (AppSettings.UseMicaEffect && ActiveViewLocator.MainWindow != null)
            {
                WindowDpiHelper.ApplyWindowTheme(ActiveViewLocator.MainWindow);
            }
        }

        [JsonPropertyName("DisableIngameOverlayGlobal")]
        public bool DisableIngameOverlayGlobal
        {
            get => _DisableIngameOverlayGlobal;
            set
            {
                if (value == _DisableIngameOverlayGlobal)
                {
                    return;
                }
                _DisableIngameOverlayGlobal = value;
                OnPropertyChanged(nameof(DisableIngameOverlayGlobal));
            }
        }
        private bool _DisableIngameOverlayGlobal = false;

        [JsonPropertyName("UseAlternativeIngameOverlayHotkey")]
        public bool UseAlternativeIngameOverlayHotkey
        {
            get => _UseAlternativeIngameOverlayHotkey;
            set
            {
                if (value == _UseAlternativeIngameOverlayHotkey)
                {
                    return;
                }
                _UseAlternativeIngameOverlayHotkey = value;
                OnPropertyChanged(nameof(UseAlternativeIngameOverlayHotkey));
            }
        }
        private bool _UseAlternativeIngameOverlayHotkey = false;

        [JsonPropertyName("MobileAppDisableOverlay")]
        public bool MobileAppDisableOverlay
        {
            get => _MobileAppDisableOverlay;
            set
            {
                if (value == _MobileAppDisableOverlay)
                {
                    return;
                }
                _MobileAppDisableOverlay = value;
                OnPropertyChanged(nameof(MobileAppDisableOverlay));
            }
        }
        private bool _MobileAppDisableOverlay = true;

        [JsonPropertyName("MobileAppDisableHotkeys")]
        public bool MobileAppDisableHotkeys
        {
            get => _MobileAppDisableHotkeys;
            set
            {
                if (value == _MobileAppDisableHotkeys)
                {
                    return;
                }
                _MobileAppDisableHotkeys = value;
                OnPropertyChanged(nameof(MobileAppDisableHotkeys));
            }
        }
        private bool _MobileAppDisableHotkeys = true;

        [JsonPropertyName("MobileAppAutoConnectOnStart")]
        public bool MobileAppAutoConnectOnStart
        {
            get => _MobileAppAutoConnectOnStart;
            set
            {
                if (value == _MobileAppAutoConnectOnStart) return;
                _MobileAppAutoConnectOnStart = value;
                OnPropertyChanged(nameof(MobileAppAutoConnectOnStart));
            }
        }
        private bool _MobileAppAutoConnectOnStart = false;

        /// <summary>
        /// Arrays compare by reference, so a new array with the same bytes still runs the setter.
        /// Only a non-empty array is decoded into _AvatarImageBitmap and announces
        /// AvatarImageBitmap, while HasAvatarImage is announced in every case.
        /// ProgressTracker.CompleteEntryZeroAsync is skipped while loading, so restoring a saved
        /// avatar does not call it.
        /// </summary>
        [JsonPropertyName("AvatarImage")]
        public byte[] AvatarImage
        {
            get => _AvatarImage;
            set
            {
                if (value == _AvatarImage) return;
                _AvatarImage = value;

                if (value != null && value.Length > 0)
                {
                    _AvatarImageBitmap = UserSession.ToBitmapSource(value);

                    if (_hasConfigurationBeenRestored)
                    {
                        ProgressTracker.CompleteEntryZeroAsync();
                    }

                    OnPropertyChanged(nameof(AvatarImageBitmap));
                }
                OnPropertyChanged("HasAvatarImage");
            }
        }
        private byte[] _AvatarImage = Array.Empty<byte>();

        /// <summary>
        /// Falls back to SessionState.DisabledIcon until a non-empty avatar has been decoded.
        /// </summary>
        [JsonIgnore]
        public BitmapSource AvatarImageBitmap => _AvatarImageBitmap ?? SessionState.DisabledIcon;
        private BitmapSource? _AvatarImageBitmap = null;

        [JsonPropertyName("VoiceSex")]
        public VoiceSexTypes VoiceSex
        {
            get => _VoiceSex;
            set => _VoiceSex = value;
        }
        private VoiceSexTypes _VoiceSex = VoiceSexTypes.Male;

        /// <summary>
        /// Lists every VoiceSexTypes member for selection in the UI; JsonIgnore keeps the list out
        /// of the file.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<VoiceSexTypes> VoiceSexTypesValues
        {
            get { return Enum.GetValues(typeof(VoiceSexTypes)).Cast<VoiceSexTypes>(); }
        }

        /// <summary>
        /// JsonPropertyOrder(-1) places this key ahead of all properties with the default order 0,
        /// so it is written first and, when reading a file saved by this class, set first.
        /// </summary>
        [JsonPropertyOrder(-1)]
        [JsonPropertyName("KeyboardRGBManufacturer")]
        public KeyboardManufacturer KeyboardRGBManufacturer
        {
            get => _KeyboardRGBManufacturer;
            set => _KeyboardRGBManufacturer = value;
        }
        private KeyboardManufacturer _KeyboardRGBManufacturer = KeyboardManufacturer.Corsair;

        [JsonPropertyName("KeyboardRGB")]
        public bool KeyboardRGB
        {
            get => _KeyboardRGB;
            set
            {
                if (value == _KeyboardRGB) return;
                _KeyboardRGB = value;
                OnPropertyChanged(nameof(KeyboardRGB));
            }
        }
        private bool _KeyboardRGB = false;

        [JsonIgnore]
        public IEnumerable<KeyboardManufacturer> KeyboardManufacturerValues
        {
            get { return Enum.GetValues(typeof(KeyboardManufacturer)).Cast<KeyboardManufacturer>(); }
        }

        /// <summary>
        /// Stored under the JSON key ShowTrainerChangelogV2, not the property name; a file without
        /// that key leaves the default true.
        /// </summary>
        [JsonPropertyName("ShowTrainerChangelogV2")]
        public bool ShowTrainerChangelog
        {
            get => _ShowTrainerChangelog;
            set
            {
                if (value == _ShowTrainerChangelog) return;
                _ShowTrainerChangelog = value;
                OnPropertyChanged(nameof(ShowTrainerChangelog));
            }
        }
        private bool _ShowTrainerChangelog = true;

        [JsonPropertyName("ShowControllerNotifications")]
        public bool ShowControllerNotifications
        {
            get => _ShowControllerNotifications;
            set
            {
                if (value == _ShowControllerNotifications) return;
                _ShowControllerNotifications = value;
                OnPropertyChanged(nameof(ShowControllerNotifications));
            }
        }
        private bool _ShowControllerNotifications = true;

        /// <summary>
        /// Plain int with no range check and no notification.
        /// </summary>
        [JsonPropertyName("FeatureLevelDialog")]
        public int FeatureLevelDialog
        {
            get => _FeatureLevelDialog;
            set => _FeatureLevelDialog = value;
        }
        private int _FeatureLevelDialog = 0;

        [JsonPropertyName("AutoLogin")]
        public bool AutoLogin
        {
            get => _AutoLogin;
            set
            {
                if (value == _AutoLogin)
                {
                    return;
                }
                _AutoLogin = value;
                OnPropertyChanged(nameof(AutoLogin));
            }
        }
        private bool _AutoLogin = false;

        [JsonPropertyName("UseProxy")]
        public bool UseProxy
        {
            get => _UseProxy;
            set
            {
                if (value == _UseProxy) return;
                _UseProxy = value;
                OnPropertyChanged(nameof(UseProxy));
            }
        }
        private bool _UseProxy = false;

        /// <summary>
        /// Proxy settings raise notifications; the password below passes through
        /// ProtectedStringJsonConverter on read and write, while address and username are plain
        /// JSON strings.
        /// </summary>
        [JsonPropertyName("ProxyAddress")]
        public string ProxyAddress
        {
            get => _ProxyAddress;
            set
            {
                if (value == _ProxyAddress) return;
                _ProxyAddress = value;
                OnPropertyChanged(nameof(ProxyAddress));
            }
        }
        private string _ProxyAddress = string.Empty;

        [JsonPropertyName("ProxyUsername")]
        public string? ProxyUsername
        {
            get => _ProxyUsername;
            set
            {
                if (value == _ProxyUsername) return;
                _ProxyUsername = value;
                OnPropertyChanged(nameof(ProxyUsername));
            }
        }
        private string? _ProxyUsername = null;

        [JsonPropertyName("ProxyPassword")]
        [JsonConverter(typeof(ProtectedStringJsonConverter))]
        public string? ProxyPassword
        {
            get => _ProxyPassword;
            set
            {
                if (value == _ProxyPassword) return;
                _ProxyPassword = value;
                OnPropertyChanged(nameof(ProxyPassword));
            }
        }
        private string? _ProxyPassword = null;

        /// <summary>
        /// LoadSettings and the busy-mode overrides set this to false after the file is read, so
        /// those paths win over the stored value.
        /// </summary>
        [JsonPropertyName("EnableHardwareAcceleration")]
        public bool EnableHardwareAcceleration
        {
            get => _EnableHardwareAcceleration;
            set
            {
                if (value == _EnableHardwareAcceleration) return;
                _EnableHardwareAcceleration = value;
                OnPropertyChanged(nameof(EnableHardwareAcceleration));
            }
        }
        private bool _EnableHardwareAcceleration = true;

        /// <summary>
        /// The setter runs synchronously on the application's dispatcher through Invoke, so a
        /// caller on another thread waits until the UI thread has applied it. While
        /// DisableAllTrainerHotkeys is true any assignment stores true: requesting false from true
        /// still leaves true and raises the notification. JsonIgnore makes this runtime-only state.
        /// </summary>
        [JsonIgnore]
        public bool TrainerHotkeysAreDisabled
        {
            get => _TrainerHotkeysAreDisabled;
            set
            {
                ((DispatcherObject)Application.Current).Dispatcher.Invoke(() =>
                {
                    if (value == _TrainerHotkeysAreDisabled) return;

                    if (DisableAllTrainerHotkeys)
                    {
                        // If trainer Hotkeys should be disabled at all times, force to true
                        _TrainerHotkeysAreDisabled = true;
                    }
                    else
                    {
                        _TrainerHotkeysAreDisabled = value;
                    }

                    OnPropertyChanged(nameof(TrainerHotkeysAreDisabled));
                });
            }
        }
        private bool _TrainerHotkeysAreDisabled = false;

        /// <summary>
        /// Stores the flag first and then pushes the same value into TrainerHotkeysAreDisabled; the
        /// order matters because the forced-true check reads this field. Turning it on sets the
        /// field and then forces TrainerHotkeysAreDisabled to true; turning it off clears the field
        /// first, so the pushed false is accepted. Loading a stored true also goes through the
        /// dispatcher.
        /// </summary>
        [JsonPropertyName("DisableAllTrainerHotkeys")]
        public bool DisableAllTrainerHotkeys
        {
            get => _DisableAllTrainerHotkeys;
            set
            {
                if (value == _DisableAllTrainerHotkeys) return;
                _DisableAllTrainerHotkeys = value;
                TrainerHotkeysAreDisabled = value;
                OnPropertyChanged(nameof(DisableAllTrainerHotkeys));
            }
        }
        private bool _DisableAllTrainerHotkeys = false;

        [JsonPropertyName("DisableTrainerHotkeysWhenGameIsntFocused")]
        public bool DisableTrainerHotkeysWhenGameIsntFocused
        {
            get => _DisableTrainerHotkeysWhenGameIsntFocused;
            set
            {
                _DisableTrainerHotkeysWhenGameIsntFocused = value;
            }
        }
        private bool _DisableTrainerHotkeysWhenGameIsntFocused = false;

        /// <summary>
        /// Filled either by HeaderBackgroundColor from a custom color or by RefreshHeaderBrushes
        /// from the theme; its own setter raises nothing, so those callers announce it.
        /// </summary>
        [JsonIgnore]
        public SolidColorBrush? HeaderBackgroundBrushInternal
        {
            get => _HeaderBackgroundBrush;
            set
            {
                _HeaderBackgroundBrush = value;
            }
        }
        private SolidColorBrush? _HeaderBackgroundBrush = null;

        /// <summary>
        /// Null or empty input is stored as an empty string and falls back to the theme brush
        /// through RefreshHeaderBrushes. Other input is parsed with ColorTranslator.FromHtml, which
        /// accepts forms such as #RRGGBB or a named color; #336699 yields A 255, R 51, G 102, B 153
        /// and a matching WPF brush. If parsing throws, the exception is swallowed and both the
        /// string and the brush keep their previous values.
        /// </summary>
        [JsonPropertyName("HeaderBackgroundColor")]
        public string? HeaderBackgroundColor
        {
            get => _HeaderBackgroundColor;
            set
            {
                if (value == _HeaderBackgroundColor) return;
                if (string.IsNullOrEmpty(value))
                {
                    _HeaderBackgroundColor = string.Empty;
                    OnPropertyChanged(nameof(HeaderBackgroundColor));

                    RefreshHeaderBrushes();
                    return;
                }

                try
                {
                    var color = System.Drawing.ColorTranslator.FromHtml(value);
                    HeaderBackgroundBrushInternal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));

                    _HeaderBackgroundColor = value;
                    OnPropertyChanged(nameof(HeaderBackgroundColor));
                    OnPropertyChanged(nameof(HeaderBackgroundBrushInternal));
                }
                catch { }
            }
        }
        private string? _HeaderBackgroundColor = string.Empty;

        [JsonIgnore]
        public SolidColorBrush? HeaderForegroundBrushInternal
        {
            get => _HeaderForegroundBrush;
            set
            {
                _HeaderForegroundBrush = value;
            }
        }
        private SolidColorBrush? _HeaderForegroundBrush = null;

        /// <summary>
        /// Same rules as HeaderBackgroundColor: empty falls back to the theme brush, valid text
        /// builds a new brush, invalid text leaves everything as it was.
        /// </summary>
        [JsonPropertyName("HeaderForegroundColor")]
        public string? HeaderForegroundColor
        {
            get => _HeaderForegroundColor;
            set
            {
                if (value == _HeaderForegroundColor) return;
                if (string.IsNullOrEmpty(value))
                {
                    _HeaderForegroundColor = string.Empty;
                    OnPropertyChanged(nameof(HeaderForegroundColor));

                    RefreshHeaderBrushes();
                    return;
                }

                try
                {
                    var color = System.Drawing.ColorTranslator.FromHtml(value);
                    HeaderForegroundBrushInternal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));

                    _HeaderForegroundColor = value;
                    OnPropertyChanged(nameof(HeaderForegroundColor));
                    OnPropertyChanged(nameof(HeaderForegroundBrushInternal));
                }
                catch { }
            }
        }
        private string? _HeaderForegroundColor = string.Empty;


        [JsonIgnore]
        public SolidColorBrush? HeaderForegroundOrangeBrushInternal
        {
            get => _HeaderForegroundOrangeBrush;
            set
            {
                _HeaderForegroundOrangeBrush = value;
            }
        }
        private SolidColorBrush? _HeaderForegroundOrangeBrush = null;

        /// <summary>
        /// Same rules again, for the second foreground brush.
        /// </summary>
        [JsonPropertyName("HeaderForegroundColorOrange")]
        public string? HeaderForegroundColorOrange
        {
            get => _HeaderForegroundColorOrange;
            set
            {
                if (value == _HeaderForegroundColorOrange)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    _HeaderForegroundColorOrange = string.Empty;
                    OnPropertyChanged(nameof(HeaderForegroundColorOrange));

                    RefreshHeaderBrushes();
                    return;
                }

                try
                {
                    var color = System.Drawing.ColorTranslator.FromHtml(value);
                    HeaderForegroundOrangeBrushInternal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));

                    _HeaderForegroundColorOrange = value;
                    OnPropertyChanged(nameof(HeaderForegroundColorOrange));
                    OnPropertyChanged(nameof(HeaderForegroundOrangeBrushInternal));
                }
                catch { }
            }
        }
        private string? _HeaderForegroundColorOrange = string.Empty;

        /// <summary>
        /// Set from the HeaderBackgroundImage bytes or cleared by RefreshHeaderBrushes; those
        /// callers raise its change notification.
        /// </summary>
        [JsonIgnore]
        public ImageSource? HeaderBackgroundImageInternal
        {
            get => _HeaderBackgroundImage;
            set
            {
                _HeaderBackgroundImage = value;
            }
        }

        private ImageSource? _HeaderBackgroundImage = null;

        /// <summary>
        /// A null array clears the image and any other array, including an empty one, is decoded
        /// with UserSession.ToBitmapSource. If decoding throws, the exception is swallowed and the
        /// previous bytes and image remain.
        /// </summary>
        [JsonPropertyName("HeaderBackgroundImage")]
        public byte[]? HeaderBackgroundImage
        {
            get => _HeaderBackgroundImageBytes;
            set
            {
                if (value == _HeaderBackgroundImageBytes) return;
                try
                {
                    if (value == null)
                    {
                        HeaderBackgroundImageInternal = null;
                    }
                    else
                    {
                        HeaderBackgroundImageInternal = UserSession.ToBitmapSource(value);
                    }

                    _HeaderBackgroundImageBytes = value;
                    OnPropertyChanged(nameof(HeaderBackgroundImage));
                    OnPropertyChanged(nameof(HeaderBackgroundImageInternal));
                }
                catch { }
            }
        }
        private byte[]? _HeaderBackgroundImageBytes = null;

        /// <summary>
        /// The text is checked with ColorTranslator.FromHtml and the parsed color kept in
        /// _KeyboardRGBActivateColorInternal. On invalid text the stored string stays as it was, no
        /// notification is raised, and the parsed color falls back to green.
        /// </summary>
        [JsonPropertyName("KeyboardRGBActivateColor")]
        public string KeyboardRGBActivateColor
        {
            get => _KeyboardRGBActivateColor;
            set
            {
                if (value == _KeyboardRGBActivateColor) return;
                try
                {
                    // Check for valid hex string
                    var color = System.Drawing.ColorTranslator.FromHtml(value);
                    _KeyboardRGBActivateColorInternal = color;
                    _KeyboardRGBActivateColor = value;
                    OnPropertyChanged(nameof(KeyboardRGBActivateColor));
                }
                catch
                {
                    _KeyboardRGBActivateColorInternal = System.Drawing.Color.Green;
                }
            }
        }
        private string _KeyboardRGBActivateColor = "#00ff00";

        /// <summary>
        /// Parsed form of KeyboardRGBActivateColor; System.Text.Json skips public fields by default
        /// and JsonIgnore states this explicitly.
        /// </summary>
        [JsonIgnore]
        public System.Drawing.Color _KeyboardRGBActivateColorInternal = System.Drawing.Color.Green;

        /// <summary>
        /// Same parse-and-fallback pattern; invalid text resets the parsed color to white.
        /// </summary>
        [JsonPropertyName("KeyboardRGBUnusedColor")]
        public string KeyboardRGBUnusedColor
        {
            get => _KeyboardRGBUnusedColor;
            set
            {
                if (value == _KeyboardRGBUnusedColor) return;
                try
                {
                    // Check for valid hex string
                    var color = System.Drawing.ColorTranslator.FromHtml(value);
                    _KeyboardRGBUnusedColorInternal = color;
                    _KeyboardRGBUnusedColor = value;
                    OnPropertyChanged(nameof(KeyboardRGBUnusedColor));
                }
                catch
                {
                    _KeyboardRGBUnusedColorInternal = System.Drawing.Color.White;
                }
            }
        }
        private string _KeyboardRGBUnusedColor = "#ffffff";

        [JsonIgnore]
        public System.Drawing.Color _KeyboardRGBUnusedColorInternal = System.Drawing.Color.White;

        /// <summary>
        /// Same pattern, but the parsed color goes to the public DeactivateColor field and falls
        /// back to red.
        /// </summary>
        [JsonPropertyName("KeyboardRGBDeactivateColor")]
        public string KeyboardRGBDeactivateColor
        {
            get => _KeyboardRGBDeactivateColor;
            set
            {
                if (value == _KeyboardRGBDeactivateColor) return;
                try
                {
                    // Check for valid hex string
                    var color = System.Drawing.ColorTranslator.FromHtml(value);
                    DeactivateColor = color;
                    _KeyboardRGBDeactivateColor = value;
                    OnPropertyChanged(nameof(KeyboardRGBDeactivateColor));
                }
                catch
                {
                    DeactivateColor = System.Drawing.Color.Red;
                }
            }
        }
        private string _KeyboardRGBDeactivateColor = "#ff0000";

        [JsonIgnore]
        public System.Drawing.Color DeactivateColor = System.Drawing.Color.Red;

        /// <summary>
        /// Email is written as a plain JSON string while Password passes through
        /// ProtectedStringJsonConverter; neither setter raises notifications.
        /// </summary>
        [JsonPropertyName("Email")]
        public string Email
        {
            get => _Email;
            set
            {
                _Email = value;
            }
        }
        private string _Email = string.Empty;

        [JsonPropertyName("Password")]
        [JsonConverter(typeof(ProtectedStringJsonConverter))]
        public string Password
        {
            get => _Password;
            set
            {
                _Password = value;
            }
        }
        private string _Password = string.Empty;

        /// <summary>
        /// Set to true by LoadSettings on a first run without a config file.
        /// </summary>
        [JsonPropertyName("RememberLogin")]
        public bool RememberLogin
        {
            get => _RememberLogin;
            set
            {
                _RememberLogin = value;
            }
        }
        private bool _RememberLogin = false;

        /// <summary>
        /// Null by default, and a null value is written as JSON null.
        /// </summary>
        [JsonPropertyName("AuroraVersion")]
        public string? AuroraVersion
        {
            get => _AuroraVersion;
            set
            {
                _AuroraVersion = value;
            }
        }
        private string? _AuroraVersion = null;

        /// <summary>
        /// Plain setter without notification; the busy-mode overrides set it to false after
        /// loading.
        /// </summary>
        [JsonPropertyName("UseProcessWatcher")]
        public bool UseProcessWatcher
        {
            get => _UseProcessWatcher;
            set
            {
                _UseProcessWatcher = value;
            }
        }
        private bool _UseProcessWatcher = true;

        [JsonPropertyName("AutoDownloadOfflineTrainers")]
        public bool AutoDownloadOfflineTrainers
        {
            get => _AutoDownloadOfflineTrainers;
            set
            {
                _AutoDownloadOfflineTrainers = value;
            }
        }
        private bool _AutoDownloadOfflineTrainers = true;

        [JsonPropertyName("HideGlobalSearchButton")]
        public bool HideGlobalSearchButton
        {
            get => _HideGlobalSearchButton;
            set
            {
                if (value == _HideGlobalSearchButton)
                {
                    return;
                }
                _HideGlobalSearchButton = value;
                OnPropertyChanged(nameof(HideGlobalSearchButton));
            }
        }
        private bool _HideGlobalSearchButton = false;

        [JsonPropertyName("ExpandFavoriteList")]
        public bool ExpandFavoriteList
        {
            get => _ExpandFavoriteList;
            set
            {
                if (value == _ExpandFavoriteList)
                {
                    return;
                }
                _ExpandFavoriteList = value;
                OnPropertyChanged(nameof(ExpandFavoriteList));
            }
        }
        private bool _ExpandFavoriteList = false;

        [JsonPropertyName("HideFavoriteExpandButton")]
        public bool HideFavoriteExpandButton
        {
            get => _HideFavoriteExpandButton;
            set
            {
                if (value == _HideFavoriteExpandButton)
                {
                    return;
                }
                _HideFavoriteExpandButton = value;
                OnPropertyChanged(nameof(HideFavoriteExpandButton));
            }
        }
        private bool _HideFavoriteExpandButton = false;

        [JsonPropertyName("HideCosmosButton")]
        public bool HideCosmosButton
        {
            get => _HideCosmosButton;
            set
            {
                if (value == _HideCosmosButton)
                {
                    return;
                }
                _HideCosmosButton = value;
                OnPropertyChanged(nameof(HideCosmosButton));
            }
        }
        private bool _HideCosmosButton = false;

        [JsonPropertyName("EnableNavigationSystem")]
        public bool EnableNavigationSystem
        {
            get => _EnableNavigationSystem;
            set
            {
                if (value == _EnableNavigationSystem)
                {
                    return;
                }
                _EnableNavigationSystem = value;
                OnPropertyChanged(nameof(EnableNavigationSystem));
            }
        }
        private bool _EnableNavigationSystem = true;

        /// <summary>
        /// Turning this off after loading finishes also calls
        /// ProgressTracker.CompleteFlaggedAsync(true); turning it on, or any change made while the
        /// file is read, only stores and announces the value.
        /// </summary>
        [JsonPropertyName("EnableTimedEvents")]
        public bool EnableTimedEvents
        {
            get => _EnableTimedEvents;
            set
            {
                if (value == _EnableTimedEvents) return;

                _EnableTimedEvents = value;

                if (_hasConfigurationBeenRestored && !value)
                {
                    ProgressTracker.CompleteFlaggedAsync(true);
                }

                OnPropertyChanged(nameof(EnableTimedEvents));
            }
        }
        private bool _EnableTimedEvents = true;

        /// <summary>
        /// Starts at the enum's zero value.
        /// </summary>
        [JsonPropertyName("TrainerViewMode")]
        public TrainerViewMode TrainerViewMode
        {
            get => _TrainerViewMode;
            set
            {
                if (value == _TrainerViewMode) return;
                _TrainerViewMode = value;
                OnPropertyChanged(nameof(TrainerViewMode));
            }
        }
        private TrainerViewMode _TrainerViewMode = default;

        [JsonPropertyName("ScanInstalledGames")]
        public bool ScanInstalledGames
        {
            get => _ScanInstalledGames;
            set
            {
                _ScanInstalledGames = value;
            }
        }
        private bool _ScanInstalledGames = true;

        [JsonPropertyName("FreeUserWelcomeMessageShown")]
        public bool FreeUserWelcomeMessageShown
        {
            get => _FreeUserWelcomeMessageShown;
            set
            {
                _FreeUserWelcomeMessageShown = value;
            }
        }
        private bool _FreeUserWelcomeMessageShown = false;

        [JsonPropertyName("RememberActivatedCheatsNoticeShown")]
        public bool RememberActivatedCheatsNoticeShown
        {
            get => _RememberActivatedCheatsNoticeShown;
            set
            {
                if (value == _RememberActivatedCheatsNoticeShown) return;
                _RememberActivatedCheatsNoticeShown = value;
                OnPropertyChanged(nameof(RememberActivatedCheatsNoticeShown));
            }
        }
        private bool _RememberActivatedCheatsNoticeShown = false;

        [JsonPropertyName("IgnoredInstalledGames")]
        public List<string> IgnoredInstalledGames
        {
            get => _IgnoredInstalledGames;
            set => _IgnoredInstalledGames = value;
        }
        private List<string> _IgnoredInstalledGames = new();

        [JsonPropertyName("TrainerPageSortBySelectedIndex")]
        public int TrainerPageSortBySelectedIndex
        {
            get => _TrainerPageSortBySelectedIndex;
            set => _TrainerPageSortBySelectedIndex = value;
        }
        private int _TrainerPageSortBySelectedIndex = 3;

        [JsonPropertyName("TrainerPageTabSelectedIndex")]
        public int TrainerPageTabSelectedIndex
        {
            get => _TrainerPageTabSelectedIndex;
            set => _TrainerPageTabSelectedIndex = value;
        }
        private int _TrainerPageTabSelectedIndex = 0;

        /// <summary>
        /// The busy-mode overrides force index 1; other values come from the file without a range
        /// check.
        /// </summary>
        [JsonPropertyName("StartupPageIndex")]
        public int StartupPageIndex
        {
            get => _StartupPageIndex;
            set => _StartupPageIndex = value;
        }
        private int _StartupPageIndex = 0;

        /// <summary>
        /// Read by SortFavoriteTrainers: 1, 2 and 3 select a sort, while 0 and any other number
        /// leave the list as stored.
        /// </summary>
        [JsonPropertyName("FavoriteTrainersOrder")]
        public int FavoriteTrainersOrder
        {
            get => _FavoriteTrainersOrder;
            set => _FavoriteTrainersOrder = value;
        }
        private int _FavoriteTrainersOrder = 0;

        /// <summary>
        /// After loading, a change is applied immediately through SingleInstanceApp.ApplyFontSize;
        /// during loading the value is only stored. The notification names
        /// GlobalFontSizeEditorValue, not GlobalFontSize.
        /// </summary>
        [JsonPropertyName("GlobalFontSize")]
        public int GlobalFontSize
        {
            get => _GlobalFontSize;
            set
            {
                if (value == _GlobalFontSize) return;
                _GlobalFontSize = value;

                if (_hasConfigurationBeenRestored)
                {
                    SingleInstanceApp.ApplyFontSize(value, null);
                }

                OnPropertyChanged("GlobalFontSizeEditorValue");
            }
        }
        private int _GlobalFontSize = 12;

        /// <summary>
        /// After loading, turning this on registers or replaces a scheduled task under a fixed name
        /// and turning it off deletes that task; during loading only the value is stored, so
        /// startup does not touch the task. If registration fails the error is logged and the
        /// setter returns before storing, so the setting stays off; failures while deleting are
        /// ignored and the setting still becomes false.
        /// </summary>
        [JsonPropertyName("AutostartWithWindows")]
        public bool AutostartWithWindows
        {
            get => _AutostartWithWindows;
            set
            {
                if (value == _AutostartWithWindows) return;

                if (_hasConfigurationBeenRestored)
                {
                    if (value)
                    {
                        try
                        {
                            // The task runs at the highest run level at logon of the current
                            // Windows user, with no execution time limit, up to 3 restarts one
                            // minute apart, and no battery restrictions.
                            using (TaskService taskService = new TaskService())
                            {
                                TaskDefinition definition = taskService.NewTask();
                                definition.Principal.RunLevel = TaskRunLevel.Highest;
                                definition.RegistrationInfo.Description = Localization.Resources.SettingsTab_Message_AutostartCreate;
                                definition.Settings.Compatibility = TaskCompatibility.V2_3;
                                definition.Settings.ExecutionTimeLimit = TimeSpan.Zero;
                                definition.Settings.RestartInterval = TimeSpan.FromMinutes(1);
                                definition.Settings.RestartCount = 3;
                                definition.Settings.StopIfGoingOnBatteries = false;
                                definition.Settings.DisallowStartIfOnBatteries = false;
                                definition.Triggers.Add(new LogonTrigger { UserId = WindowsIdentity.GetCurrent().Name, Enabled = true });
                                // The executable path is quoted so spaces survive; a null
                                // AppDirectory becomes an empty working directory.
                                definition.Actions.Add(new ExecAction("\"" + SessionState.ExecutablePath + "\"", null, SessionState.AppDirectory ?? string.Empty));

                                // CreateOrUpdate overwrites a task of the same name;
                                // InteractiveToken runs it in the signed-in user's session without
                                // a stored password.
                                taskService.RootFolder.RegisterTaskDefinition("Aurora", definition, TaskCreation.CreateOrUpdate, WindowsIdentity.GetCurrent().Name, null, TaskLogonType.InteractiveToken);
                            }
                        }
                        catch (Exception ex)
                        {
                            SessionState.LogInfo(Localization.Resources.SettingsTab_Message_AutostartError + ex.Message);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // The second argument makes FindTask search subfolders too; only a
                            // task that was found is deleted.
                            var task = TaskService.Instance.FindTask("Aurora", true);
                            if (task != null)
                            {
                                TaskService.Instance.RootFolder.DeleteTask(task.Name, true);
                            }
                        }
                        catch { }
                    }
                }

                _AutostartWithWindows = value;
                OnPropertyChanged(nameof(AutostartWithWindows));
            }
        }
        private bool _AutostartWithWindows = false;

        [JsonPropertyName("SavegameBackupFolder")]
        public string SavegameBackupFolder
        {
            get => _SavegameBackupFolder;
            set => _SavegameBackupFolder = value;
        }
        private string _SavegameBackupFolder = string.Empty;

        [JsonPropertyName("EnableSavegameProtection")]
        public bool EnableSavegameProtection
        {
            get => _EnableSavegameProtection;
            set
            {
                _EnableSavegameProtection = value;
            }
        }
        private bool _EnableSavegameProtection = false;

        [JsonPropertyName("SavegameProtectionPlaySound")]
        public bool SavegameProtectionPlaySound
        {
            get => _SavegameProtectionPlaySound;
            set => _SavegameProtectionPlaySound = value;
        }
        private bool _SavegameProtectionPlaySound = true;

        [JsonPropertyName("SavegameProtectedPlaySoundOnlyOnce")]
        public bool SavegameProtectedPlaySoundOnlyOnce
        {
            get => _SavegameProtectedPlaySoundOnlyOnce;
            set => _SavegameProtectedPlaySoundOnlyOnce = value;
        }
        private bool _SavegameProtectedPlaySoundOnlyOnce = false;

        /// <summary>
        /// Backup limits default to 20 backups and 200 per game, stored as plain ints without
        /// validation.
        /// </summary>
        [JsonPropertyName("KeepLastAmountOfSavegameBackups")]
        public int KeepLastAmountOfSavegameBackups
        {
            get => _KeepLastAmountOfSavegameBackups;
            set => _KeepLastAmountOfSavegameBackups = value;
        }
        private int _KeepLastAmountOfSavegameBackups = 20;

        [JsonPropertyName("MaxMbOfSavegameBackupsPerGame")]
        public int MaxMbOfSavegameBackupsPerGame
        {
            get => _MaxMbOfSavegameBackupsPerGame;
            set => _MaxMbOfSavegameBackupsPerGame = value;
        }
        private int _MaxMbOfSavegameBackupsPerGame = 200;

        /// <summary>
        /// Switching this on after loading first shows an information message through
        /// ConverterLoaders.TryGetValueAsync with an OK choice; switching off, or loading a stored
        /// true, shows nothing.
        /// </summary>
        [JsonPropertyName("AutoDeleteOldSavegameFiles")]
        public bool AutoDeleteOldSavegameFiles
        {
            get => _AutoDeleteOldSavegameFiles;
            set
            {
                if (value == _AutoDeleteOldSavegameFiles) return;
                if (_hasConfigurationBeenRestored && value)
                {
                    ConverterLoaders.TryGetValueAsync(Localization.Resources.SettingsTab_Message_AutoSavegameDeletion, DialogChoice.Ok, null);
                }
                _AutoDeleteOldSavegameFiles = value;
                OnPropertyChanged(nameof(AutoDeleteOldSavegameFiles));
            }
        }
        private bool _AutoDeleteOldSavegameFiles = false;

        [JsonPropertyName("DaysToKeepSavegameFiles")]
        public int DaysToKeepSavegameFiles
        {
            get => _DaysToKeepSavegameFiles;
            set => _DaysToKeepSavegameFiles = value;
        }
        private int _DaysToKeepSavegameFiles = 30;

        [JsonPropertyName("SavegameProtectionIgnoreList")]
        public List<int> SavegameProtectionIgnoreList
        {
            get => _SavegameProtectionIgnoreList;
            set => _SavegameProtectionIgnoreList = value;
        }
        private List<int> _SavegameProtectionIgnoreList = new();

        /// <summary>
        /// Each get returns a new command that opens SavegameProtectionInfoWindow through
        /// GameLauncher.ShowWindow with an empty string argument.
        /// </summary>
        [JsonIgnore]
        public RelayCommand ShowSavegameProtectionInfo
        {
            get => new RelayCommand((_) => GameLauncher.ShowWindow<SavegameProtectionInfoWindow>(string.Empty), null);
        }
        #endregion

        /// <summary>
        /// No enum converter applies, so config.json holds these values as numbers; the explicit
        /// numbers must stay fixed for saved files to read back the same member.
        /// </summary>
        public enum VoiceSexTypes
        {
            Male = 0,
            Female = 1,
        }

        /// <summary>
        /// Same numeric storage rule; member 0 is the default for KeyboardRGBManufacturer.
        /// </summary>
        public enum KeyboardManufacturer
        {
            Corsair = 0,
            Logitech = 1,
            Razer = 2,
            Roccat = 3,
            SteelSeries = 4,
            Asus = 5,
        }
    }
}
