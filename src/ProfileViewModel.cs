/*
 * Backs the settings dialog with properties and commands that read and write
 * UserSettings.AppSettings, and most actions run inside RelayCommand lambdas that are built anew
 * on each property read. The thanks names live in a private ObservableCollection wrapped by a
 * CollectionViewSource, whose Filter handler matches them against SearchSpecialThanksText; the
 * filter only reruns when StartSearchCommand refreshes the view. Avatars are fetched only when
 * ShowAvatars turns on. Adding and removing standalone folders both hold TrainerWatcher.scanLock
 * while the list changes, and theme import and export move header colours, image and dark mode
 * between the settings and a JSON ThemeDefinition file.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using App;
using Microsoft.Win32;

#endregion

public sealed partial class ProfileViewModel : ViewModelBase, IDialog<bool>
{
    /// <summary>
    /// Wraps specialThanksListInternal so the UI binds to a filterable view instead of the raw
    /// collection; it is assigned once in the constructor.
    /// </summary>
    private readonly CollectionViewSource specialThanksList;
    /// <summary>
    /// Raw thanks names; only AddSpecialThanksNames fills it and nothing here removes entries, so
    /// adding the same names twice shows them twice.
    /// </summary>
    private readonly ObservableCollection<string> specialThanksListInternal = [];
    /// <summary>
    /// Backs Result from IDialogResult&lt;bool&gt;; within this class it changes only through the
    /// public setter.
    /// </summary>
    private bool result;
    private string? searchSpecialThanksText;
    private bool showAvatars;
    private bool showAchievementDescription;
    /// <summary>
    /// Guards OpenStandaloneDirectory against a second run while the first is still waiting on its
    /// folder dialog or the scan lock.
    /// </summary>
    private bool isAddingStandaloneDirectory;

    public ProfileViewModel()
    {
        specialThanksList = new CollectionViewSource
        {
            Source = specialThanksListInternal
        };

        // Every refresh of the view runs FilterSpecialThanksList from now on; DetachSearchFilter
        // undoes this subscription.
        SpecialThanksListInternal.Filter += FilterSpecialThanksList;
    }

    /// <summary>
    /// Not cached: each read calls ProgressTracker.GetEntries again.
    /// </summary>
    public List<AchievementProgress> Achievements => ProgressTracker.GetEntries();
    private CollectionViewSource SpecialThanksListInternal => specialThanksList;
    public ICollectionView SpecialThanksListView => SpecialThanksListInternal.View;

    public bool Result
    {
        get => result;
        set => result = value;
    }

    public Action? CloseAction { get; set; }
    public RelayCommand CloseCmd => new(CloseWindow, null);

    public ObservableCollection<BitmapSource> AvatarImages { get; private set; } = [];

    /// <summary>
    /// Removes the handler added in the constructor; with no Filter handler left, later refreshes
    /// show every name.
    /// </summary>
    internal void DetachSearchFilter()
    {
        SpecialThanksListInternal.Filter -= FilterSpecialThanksList;
    }

    /// <summary>
    /// A null or empty search accepts everything; otherwise a name passes if it contains the text
    /// ignoring case, e.g. searching "an" accepts both "Dana" and "ANNA". The cast to string holds
    /// because the source collection only holds strings.
    /// </summary>
    private void FilterSpecialThanksList(object sender, FilterEventArgs e)
    {
        if (!string.IsNullOrEmpty(SearchSpecialThanksText))
        {
            e.Accepted = ((string)e.Item).Contains(SearchSpecialThanksText, StringComparison.OrdinalIgnoreCase);
        }
        else
        {
            e.Accepted = true;
        }
    }

    /// <summary>
    /// Replaces AvatarImages with a new collection, then raises change notification under a name
    /// from ResourceStringTable, because swapping the instance does not notify bindings by itself.
    /// Being async void, its caller carries on before the images arrive.
    /// </summary>
    private async void FetchAvatars()
    {
        AvatarImages = await UserSession.GetAvatarImagesAsync();
        OnPropertyChanged(ResourceStringTable.GetString(105015287));
    }

    public string? SearchSpecialThanksText
    {
        get => searchSpecialThanksText;
        set
        {
            // Equal values return early so no notification is raised. Setting the text does not
            // refilter the list; that happens only when StartSearchCommand refreshes the view.
            if (value == searchSpecialThanksText)
            {
                return;
            }

            searchSpecialThanksText = value;

            OnPropertyChanged(ResourceStringTable.GetString(105015050));
        }
    }

    public bool ShowAvatars
    {
        get => showAvatars;
        set
        {
            if (value == showAvatars)
            {
                return;
            }

            showAvatars = value;

            // Avatars load lazily each time the flag turns on; turning it off leaves the loaded
            // images in AvatarImages.
            if (value)
            {
                FetchAvatars();
            }

            OnPropertyChanged(ResourceStringTable.GetString(105015076));
        }
    }

    public bool ShowAchievementDescription
    {
        get => showAchievementDescription;
        set
        {
            if (value == showAchievementDescription)
            {
                return;
            }

            showAchievementDescription = value;

            OnPropertyChanged(ResourceStringTable.GetString(105015098));
        }
    }

    /// <summary>
    /// Opens EditorPage through GameLauncher with an empty string argument.
    /// </summary>
    public RelayCommand ShowAuroraFeaturesDialogCommand => new(_ => GameLauncher.Navigate<EditorPage>(string.Empty), null);

    public RelayCommand AddStandaloneDirectoryCommand => new(OpenStandaloneDirectory, null);


    /// <summary>
    /// The parameter is a non-generic IList; only its string items are removed.
    /// </summary>
    public RelayCommand2<IList> RemoveStandaloneDirectoryCommand => new(RemoveStandaloneDirectoryAsync, null);

    /// <summary>
    /// Delegates to the view model that ActiveViewLocator returns for the active view.
    /// </summary>
    public RelayCommand DownloadOfflineKeyCommand => new(_ => ActiveViewLocator.GetViewDataContext().DownloadOfflineKey(), null);

    public RelayCommand ChangeMuteTrainerHotkey => new(ChangeMuteHotkeyAsync, null);

    public RelayCommand ChangeActivateTrainerHotkey => new(ChangeActivateHotkeyAsync, null);

    public RelayCommand ChangeDefaultStartingHotkey => new(ChangeDefaultStartingHotkeyAsync, null);

    public RelayCommand ChangeControllerTrigger => new(ChangeControllerTriggerAsync, null);

    /// <summary>
    /// Each Apply helper seeds a selection view model with the stored setting as both Result and
    /// BackupResult, so the two start out equal.
    /// </summary>
    private static void ApplyMuteHotkey(HotkeySelectionOptionsViewModel viewModel)
    {
        viewModel.Result = UserSettings.AppSettings.MuteTrainerHotkey;
        viewModel.BackupResult = UserSettings.AppSettings.MuteTrainerHotkey;
    }

    private static void ApplyActivateHotkey(HotkeySelectionOptionsViewModel viewModel)
    {
        viewModel.Result = UserSettings.AppSettings.ActivateTrainerHotkey;
        viewModel.BackupResult = UserSettings.AppSettings.ActivateTrainerHotkey;
    }

    private static void ApplyDefaultStartingHotkey(HotkeySelectionOptionsViewModel viewModel)
    {
        viewModel.Result = UserSettings.AppSettings.DefaultStartingHotkey;
        viewModel.BackupResult = UserSettings.AppSettings.DefaultStartingHotkey;
    }

    private static void ApplyControllerTrigger(KeyBindingViewModel viewModel)
    {
        viewModel.Result = UserSettings.AppSettings.ControllerToggleKey;
        viewModel.BackupResult = UserSettings.AppSettings.ControllerToggleKey;
    }

    /// <summary>
    /// The Change* handlers show a selection dialog seeded by the matching Apply helper and, once it
    /// closes, store its Result when it differs from BackupResult (the stored value), then save.
    /// </summary>
    private async void ChangeMuteHotkeyAsync(object? _)
    {
        var viewModel = new HotkeySelectionOptionsViewModel();
        ApplyMuteHotkey(viewModel);
        await ShowSelectionDialogAsync(viewModel);
        if (viewModel.Result != null && !Equals(viewModel.Result, viewModel.BackupResult))
        {
            UserSettings.AppSettings.MuteTrainerHotkey = viewModel.Result;
            UserSettings.SaveSettings();
        }
    }

    private async void ChangeActivateHotkeyAsync(object? _)
    {
        var viewModel = new HotkeySelectionOptionsViewModel();
        ApplyActivateHotkey(viewModel);
        await ShowSelectionDialogAsync(viewModel);
        if (viewModel.Result != null && !Equals(viewModel.Result, viewModel.BackupResult))
        {
            UserSettings.AppSettings.ActivateTrainerHotkey = viewModel.Result;
            UserSettings.SaveSettings();
        }
    }

    private async void ChangeDefaultStartingHotkeyAsync(object? _)
    {
        var viewModel = new HotkeySelectionOptionsViewModel();
        ApplyDefaultStartingHotkey(viewModel);
        await ShowSelectionDialogAsync(viewModel);
        if (viewModel.Result != null && !Equals(viewModel.Result, viewModel.BackupResult))
        {
            UserSettings.AppSettings.DefaultStartingHotkey = viewModel.Result;
            UserSettings.SaveSettings();
        }
    }

    private async void ChangeControllerTriggerAsync(object? _)
    {
        var viewModel = new KeyBindingViewModel();
        ApplyControllerTrigger(viewModel);
        await ShowSelectionDialogAsync(viewModel);
        if (viewModel.Result != viewModel.BackupResult)
        {
            UserSettings.AppSettings.ControllerToggleKey = viewModel.Result;
            UserSettings.SaveSettings();
        }
    }

    /// <summary>
    /// The hotkey is typed into a KeyCaptureBorder; Result is the typed gesture, or null when the
    /// dialog was cancelled.
    /// </summary>
    internal static async Task ShowSelectionDialogAsync(HotkeySelectionOptionsViewModel viewModel)
    {
        var prompt = new HotkeyPromptArgs(viewModel.BackupResult);
        await ShowDialogAsync(prompt, new KeyCaptureBorder { DataContext = prompt });
        viewModel.Result = prompt.Result;
    }

    /// <summary>
    /// The controller button is picked from a list; picking one closes the dialog, and Close leaves
    /// the button as it was.
    /// </summary>
    private static Task ShowSelectionDialogAsync(KeyBindingViewModel viewModel)
    {
        var buttons = new System.Windows.Controls.ComboBox { ItemsSource = Enum.GetValues<ControllerButton>(), SelectedItem = viewModel.Result };
        buttons.SelectionChanged += (_, _) =>
        {
            viewModel.Result = (ControllerButton)buttons.SelectedItem;
            viewModel.CloseAction?.Invoke();
        };
        var view = new System.Windows.Controls.StackPanel { Background = System.Windows.SystemColors.WindowBrush, Children = { buttons, new System.Windows.Controls.Button { Content = "Close", Command = System.Windows.Input.ApplicationCommands.Close } } };
        return ShowDialogAsync(viewModel, view);
    }

    /// <summary>
    /// Shows the view as a dialog over the main window; completes when the dialog is closed,
    /// through the model's CloseAction or the Close command.
    /// </summary>
    private static Task ShowDialogAsync<T>(IDialog<T> model, object view)
    {
        var closed = new TaskCompletionSource();
        GameLauncher? dialog = null;
        model.CloseAction = () => dialog?.Close();
        dialog = GameLauncher.ShowView(view, string.Empty);
        dialog.Unloaded += (_, _) => closed.TrySetResult();
        return closed.Task;
    }

    /// <summary>
    /// Stores the chosen file's raw bytes as the avatar without decoding them here; cancelling the
    /// dialog leaves the setting unchanged.
    /// </summary>
    public RelayCommand PickAvatarFromFileCommand => new(_ =>
    {
        var openFileDialog = new OpenFileDialog
        {
            Filter = ResourceStringTable.GetString(105015909),
            CheckFileExists = true
        };

        var result = openFileDialog.ShowDialog();

        if (result != true)
        {
            return;
        }

        UserSettings.AppSettings.AvatarImage = File.ReadAllBytes(openFileDialog.FileName);
    }, null);

    /// <summary>
    /// Empties four folders, each under a different special folder with a subpath from
    /// ResourceStringTable. Only top-level files are deleted; subfolders and the folders themselves
    /// remain, and a missing folder is skipped.
    /// </summary>
    public RelayCommand CleanLegacyTrainersTempFolderCommand => new(_ =>
    {
        string[] paths;
        // Updated before each folder is processed so the catch block can report which folder
        // failed.
        string directoryPath = string.Empty;

        try
        {
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ResourceStringTable.GetString(105014658));
            directoryPath = directory;
            if (Directory.Exists(directoryPath))
            {
                paths = Directory.GetFiles(directoryPath);
                foreach (string path in paths)
                {
                    // In the first two folders a file that cannot be deleted is skipped so the
                    // remaining files are still tried.
                    try
                    {
                        File.Delete(path);
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceStringTable.GetString(105014665));
            if (Directory.Exists(directoryPath))
            {
                paths = Directory.GetFiles(directoryPath);
                foreach (string path in paths)
                {
                    try
                    {
                        File.Delete(path);
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ResourceStringTable.GetString(105014684));
            if (Directory.Exists(directoryPath))
            {
                paths = Directory.GetFiles(directoryPath);
                foreach (string path in paths)
                {
                    // Here and in the fourth folder a failing delete is not caught locally; it
                    // goes to the outer catch, which skips all remaining files and folders and
                    // shows an error instead of the success message.
                    File.Delete(path);
                }
            }

            directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ResourceStringTable.GetString(105014709));
            if (Directory.Exists(directoryPath))
            {
                paths = Directory.GetFiles(directoryPath);
                foreach (string path in paths)
                {
                    File.Delete(path);
                }
            }

            // Reached only when no exception escaped, including from the two folders without
            // per-file catches.
            ErrorReporter.ShowInfo(ResourceStringTable.GetString(105014733), string.Empty);
        }
        catch (Exception ex)
        {
            // Shows the folder being processed at the moment of failure, then logs that folder
            // with the exception message.
            ErrorReporter.ShowError(ResourceStringTable.GetString(105014530) + directoryPath, string.Empty);
            SessionState.LogInfo(ResourceStringTable.GetString(105014552) + directoryPath + ResourceStringTable.GetString(105014617) + ex.Message);
        }
    }, null);

    /// <summary>
    /// Stores the chosen file's bytes as HeaderBackgroundImage, using the same filter entry as the
    /// avatar picker and no check of the image content.
    /// </summary>
    public RelayCommand ImportImageCommand => new(_ =>
    {
        var openFileDialog = new OpenFileDialog
        {
            Filter = ResourceStringTable.GetString(105015909),
            CheckFileExists = true
        };

        var result = openFileDialog.ShowDialog();

        if (result != true)
        {
            return;
        }

        UserSettings.AppSettings.HeaderBackgroundImage = File.ReadAllBytes(openFileDialog.FileName);
    }, null);

    /// <summary>
    /// The image is cleared to null, while the three colour clears below use empty strings.
    /// </summary>
    public RelayCommand ClearImageCommand => new(_ => UserSettings.AppSettings.HeaderBackgroundImage = null, null);

    public RelayCommand ClearBackgroundColorCommand => new(_ => UserSettings.AppSettings.HeaderBackgroundColor = string.Empty, null);

    public RelayCommand ClearForegroundColorOrangeCommand =>
        new(_ => UserSettings.AppSettings.HeaderForegroundColorOrange = string.Empty, null);

    public RelayCommand ClearForegroundColorCommand => new(_ => UserSettings.AppSettings.HeaderForegroundColor = string.Empty, null);

    /// <summary>
    /// Applies a ThemeDefinition in a fixed order: background, foreground and second foreground
    /// brushes, then the image, then optional dark mode, and RefreshHeaderBrushes last. Any
    /// exception, including a file whose JSON is null, lands in the catch, which logs and shows it;
    /// settings applied before the failure stay applied.
    /// </summary>
    public RelayCommand ImportThemeFileCommand => new(_ =>
    {
        var openFileDialog = new OpenFileDialog
        {
            Filter = ResourceStringTable.GetString(105014635),
            CheckFileExists = true,
            InitialDirectory = Path.Combine(SessionState.AppDirectory, ResourceStringTable.GetString(105014410))
        };

        var result = openFileDialog.ShowDialog();

        if (result != true)
        {
            return;
        }

        try
        {
            var theme = JsonSerializer.Deserialize<ThemeDefinition>(File.ReadAllText(openFileDialog.FileName));
            // A JSON null deserializes to a null theme; throwing sends it to the shared error
            // handling below.
            if (theme == null)
            {
                throw new NullReferenceException(ResourceStringTable.GetString(105014423));
            }

            // The brush is stored even when null, but the colour string is overwritten only when
            // the brush exists, so a theme without a background brush keeps the old colour string.
            UserSettings.AppSettings.HeaderBackgroundBrushInternal = theme.BackgroundSolidBrush;

            if (theme.BackgroundSolidBrush != null)
            {
                UserSettings.AppSettings.HeaderBackgroundColor = theme.BackgroundSolidBrush.Color.ToString();
            }


            UserSettings.AppSettings.HeaderForegroundBrushInternal = theme.ForegroundSolidBrush;

            if (theme.ForegroundSolidBrush != null)
            {
                UserSettings.AppSettings.HeaderForegroundColor = theme.ForegroundSolidBrush.Color.ToString();
            }

            UserSettings.AppSettings.HeaderForegroundOrangeBrushInternal = theme.ForegroundSolidBrush2;
            if (theme.ForegroundSolidBrush2 != null)
            {
                UserSettings.AppSettings.HeaderForegroundColorOrange = theme.ForegroundSolidBrush2.Color.ToString();
            }

            // A missing or zero-length image clears the current one, unlike the colour strings
            // above.
            if (theme.BackgroundImage is { Length: > 0 })
            {
                UserSettings.AppSettings.HeaderBackgroundImage = theme.BackgroundImage;
            }
            else
            {
                UserSettings.AppSettings.HeaderBackgroundImage = null;
            }

            // Dark mode changes only when the theme forces a mode. If the setting actually flips,
            // the user is asked about restarting; only Yes restarts, and No or Cancel still keep
            // the new mode.
            if (theme.ForceLightOrDarkMode)
            {
                if (theme.RequiresDarkMode)
                {
                    if (!UserSettings.AppSettings.UseDarkMode)
                    {
                        UserSettings.AppSettings.UseDarkMode = true;
                        var messageBox = new ConfirmDialog();
                        messageBox.SetButtons(MessageBoxButton.YesNoCancel);
                        messageBox.SetCaption(ResourceStringTable.GetString(105014443));
                        messageBox.Message = ResourceStringTable.GetString(105014466);

                        if (MessageWindow.ShowWithOptions(messageBox) == MessageBoxResult.Yes)
                        {
                            SessionState.Restart(true);
                        }
                    }

                    // Assigned after the check so the setting ends up true whether or not it
                    // already was.
                    UserSettings.AppSettings.UseDarkMode = true;
                }
                else
                {
                    if (UserSettings.AppSettings.UseDarkMode)
                    {
                        UserSettings.AppSettings.UseDarkMode = false;
                        var messageBox = new ConfirmDialog();
                        messageBox.SetButtons(MessageBoxButton.YesNoCancel);
                        messageBox.SetCaption(ResourceStringTable.GetString(105014443));
                        messageBox.Message = ResourceStringTable.GetString(105014466);

                        if (MessageWindow.ShowWithOptions(messageBox) == MessageBoxResult.Yes)
                        {
                            SessionState.Restart(true);
                        }
                    }

                    // Likewise ends with dark mode off in every case of this branch.
                    UserSettings.AppSettings.UseDarkMode = false;
                }
            }

            // Runs last so the header picks up every value set above.
            UserSettings.AppSettings.RefreshHeaderBrushes();
        }
        catch (Exception ex)
        {
            SessionState.LogInfo($"{ResourceStringTable.GetString(105014301)}{ex}");
            ErrorReporter.ShowError(ex.Message, string.Empty);
        }
    }, null);

    /// <summary>
    /// Asks first whether to include dark mode; answering No leaves ForceLightOrDarkMode unset, so
    /// importing the file will not change dark mode. The question is asked before the save dialog,
    /// even if saving is then cancelled.
    /// </summary>
    public RelayCommand ExportThemeFileCommand => new(_ =>
    {
        var exportHasDarkMode = false;

        var messageBox = new ConfirmDialog();
        messageBox.SetButtons(MessageBoxButton.YesNo);
        messageBox.SetCaption(ResourceStringTable.GetString(105014348));
        messageBox.Message = ResourceStringTable.GetString(105014379);

        if (MessageWindow.ShowWithOptions(messageBox) == MessageBoxResult.Yes)
        {
            exportHasDarkMode = true;
        }

        var saveFileDialog = new SaveFileDialog
        {
            Filter = ResourceStringTable.GetString(105014635),
            AddExtension = true,
            DefaultExt = ResourceStringTable.GetString(105015265),
            InitialDirectory = Path.Combine(SessionState.AppDirectory, ResourceStringTable.GetString(105014410))
        };

        var result = saveFileDialog.ShowDialog();

        if (result != true)
        {
            return;
        }

        try
        {
            // Export fills the string properties BackgroundBrush, ForegroundBrush and
            // ForegroundBrush2, while import reads BackgroundSolidBrush and its siblings.
            var theme = new ThemeDefinition
            {
                BackgroundBrush = UserSettings.AppSettings.HeaderBackgroundColor,
                ForegroundBrush = UserSettings.AppSettings.HeaderForegroundColor,
                ForegroundBrush2 = UserSettings.AppSettings.HeaderForegroundColorOrange,
                BackgroundImage = UserSettings.AppSettings.HeaderBackgroundImage
            };

            if (exportHasDarkMode)
            {
                theme.ForceLightOrDarkMode = true;
                // Records the current mode, e.g. a user in light mode exports RequiresDarkMode
                // false, which makes an importer in dark mode switch to light.
                theme.RequiresDarkMode = UserSettings.AppSettings.UseDarkMode;
            }

            // Serialized straight to UTF-8 bytes; an existing file at that path is overwritten.
            File.WriteAllBytes(saveFileDialog.FileName, JsonSerializer.SerializeToUtf8Bytes(theme));
        }
        catch (Exception ex)
        {
            ErrorReporter.ShowError(ex.Message, string.Empty);
        }
    }, null);

    /// <summary>
    /// Appends in the given order without checking for duplicates; the filtered view updates
    /// through the ObservableCollection.
    /// </summary>
    internal void AddSpecialThanksNames(ObservableCollection<string> names)
    {
        foreach (string name in names)
        {
            specialThanksListInternal.Add(name);
        }
    }

    /// <summary>
    /// Takes TrainerWatcher.scanLock first so the list edit does not overlap a scan, then removes
    /// on the UI dispatcher. The selection is copied with ToList before any removal, so removing
    /// items cannot disturb the enumeration.
    /// </summary>
    private async void RemoveStandaloneDirectoryAsync(IList selectedstandaloneDirectories)
    {
        await TrainerWatcher.scanLock.WaitAsync();

        // Awaiting the dispatcher operation keeps the lock held until the removals have actually
        // run.
        await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            foreach (string directory in selectedstandaloneDirectories.OfType<string>().ToList())
            {
                UserSettings.AppSettings.StandaloneTrainerDirectories.Remove(directory);
            }
        }));

        TrainerWatcher.scanLock.Release();
    }

    /// <summary>
    /// The flag is reset both on the cancel path and after adding, so the next call can open the
    /// dialog again.
    /// </summary>
    private async void OpenStandaloneDirectory(object? obj)
    {
        if (isAddingStandaloneDirectory)
        {
            return;
        }

        isAddingStandaloneDirectory = true;

        var cmd = new FileOpenDialog();
        cmd.AllowMultiSelect(true);

        if (cmd.ShowDialog() != true)
        {
            isAddingStandaloneDirectory = false;
            return;
        }

        // The lock is taken only after the dialog closes, so the dialog is never shown while the
        // lock is held.
        await TrainerWatcher.scanLock.WaitAsync();

        // Every selected folder is added on the current thread without checking whether it is
        // already listed.
        foreach (string standaloneDirectory in cmd.GetFiles())
        {
            UserSettings.AppSettings.StandaloneTrainerDirectories.Add(standaloneDirectory);
        }

        TrainerWatcher.scanLock.Release();
        isAddingStandaloneDirectory = false;
    }


    /// <summary>
    /// Refreshing reruns FilterSpecialThanksList over every name; this is where a changed search
    /// text takes effect.
    /// </summary>
    public RelayCommand StartSearchCommand => new(_ => SpecialThanksListInternal.View.Refresh(), null);

    /// <summary>
    /// Does nothing if no CloseAction has been assigned.
    /// </summary>
    private void CloseWindow(object? _)
    {
        CloseAction?.Invoke();
    }
}
