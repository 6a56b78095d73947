/*
 * Watches one game's save folder and zips changed files into timestamped backups. Each public Start
 * or Watch method first calls SetHelperValuesForProcessVariants, then resolves the folder to watch
 * into savegamePath and the backup folder into gameBackupFolder under the configured backup root,
 * and finally calls StartMonitoringSavegamePathAsync. That method waits until savegamePath exists
 * and then turns on the recursive watcher savegameWatcher. Change events queue paths in the static
 * bag pendingPaths and restart the static 10-second timer backupTimer, so a burst of writes
 * produces one backup when the timer fires. OnBackupTimerElapsed zips the queued files relative to
 * savegamePath and prunes gameBackupFolder by count and total size. stopRequested is the stop flag
 * that every wait loop and handler checks; StopBackup sets it and detaches the handlers, and
 * StartBackupForGame lifts it again once for each run of the game.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Enumeration;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using App;
using Timer = System.Timers.Timer;

public sealed class SavegameBackupManager : ViewModelBase, IDisposable
{
    /// <summary>
    /// Working directory given to StartBackupFromGameSaves; it is used as the last backup folder
    /// segment and inside the watched save path.
    /// </summary>
    private          string?             gameWorkingDirectory;
    /// <summary>
    /// App name given to WatchLocalAppDataSaves; HandleLibraryFolderChanged ignores events whose
    /// full path does not contain it.
    /// </summary>
    private          string?             watchedAppName;
    private readonly bool                libraryWatcherArmed;
    /// <summary>
    /// Set once a library file is being or has been parsed; it stays true after success so later
    /// events are skipped, and is reset when parsing throws or finds no CharacterProfilePath.
    /// </summary>
    private          bool                libraryParsed;
    /// <summary>
    /// Host game identifier from StartBackupForGame; it names the backup folder and stands in for
    /// gameName in log text when gameName is null.
    /// </summary>
    private          int                 hostGameId;
    /// <summary>
    /// Records that handlers were attached to savegameWatcher, so StopBackup only detaches what was
    /// attached.
    /// </summary>
    private          bool                saveWatcherArmed;
    /// <summary>
    /// Records that identifierWatcher was armed to wait for the identifier file, so StopBackup
    /// detaches its handler.
    /// </summary>
    private          bool                identifierWatcherArmed;
    /// <summary>
    /// Static, so it is shared by all instances; once any identifier event has started the backup
    /// system, later identifier events return at once, until StartBackupForGame arms a new wait.
    /// </summary>
    private static   bool                backupSystemStarted;
    /// <summary>
    /// Records that OnBackupTimerElapsed was attached to backupTimer, so StopBackup detaches it.
    /// </summary>
    private          bool                timerArmed;
    /// <summary>
    /// Save folder to watch; it stays null or empty until one of the entry points resolves it, and
    /// the monitor polls until it exists.
    /// </summary>
    private          string?             savegamePath;
    /// <summary>
    /// Stop flag; it ends the polling loops and makes the change handler drop events once
    /// StopBackup or Dispose has run.
    /// </summary>
    private          bool                stopRequested;
    /// <summary>
    /// Backup folder for this game, holding the zips, the location text file, the .log marker and
    /// PreviousWrittenBackups.txt.
    /// </summary>
    private          string?             gameBackupFolder;
    /// <summary>
    /// Name used in log and report text and for the .log file; it is either the backup id or a
    /// known game's name.
    /// </summary>
    private          string?             gameName;
    /// <summary>
    /// Game settings directory built in StartBackupForGame; it holds the identifier file and is the
    /// base folder for the MyAddons location.
    /// </summary>
    private          string?             gameSettingsDirectory;
    /// <summary>
    /// Host game identifier string; it replaces the |S0UOCAL prefix and is the start folder for the
    /// Client location search.
    /// </summary>
    private          string?             hostGameIdentifierText;
    /// <summary>
    /// Set after the protected sound has played once when the play-only-once setting is on;
    /// StopBackup clears it.
    /// </summary>
    private          bool                soundPlayed;
    private          string?             currentBackupPath;
    private          bool                isEnabled;
    /// <summary>
    /// Set by StartBackupForGame for the game run it serves; StopBackup, called when the game
    /// exits, clears it, so every further attach in the same run starts nothing.
    /// </summary>
    private          bool                startedForRun;
    /// <summary>
    /// Watches the library publisher tree for *.save changes; it is only armed when no .lua file
    /// was found in the app data folder.
    /// </summary>
    private readonly FileSystemWatcher   libraryWatcher = new FileSystemWatcher
                                               {
                                                   NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName,
                                                   Filter       = "*.save"
                                               };
    /// <summary>
    /// Recursive watcher on savegamePath that feeds HandleRelevantFileChangeEvent; its Path and a
    /// 64 KB buffer are set only once savegamePath exists.
    /// </summary>
    private readonly FileSystemWatcher   savegameWatcher = new FileSystemWatcher {NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName, IncludeSubdirectories = true};
    /// <summary>
    /// Watches gameSettingsDirectory for changes to the identifier file when that file could not
    /// yet be parsed into children.
    /// </summary>
    private readonly FileSystemWatcher   identifierWatcher = new FileSystemWatcher
                                               {
                                                   NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName,
                                                   Filter       = "URLOpenFileLastFolder.txt"
                                               };
    /// <summary>
    /// Wildcard name patterns read from PreviousWrittenBackups.txt; a changed file whose name
    /// matches any of them is not queued.
    /// </summary>
    private readonly List<string>        excludedPatterns = new List<string>();
    private string lastErrorMessage = string.Empty;
    /// <summary>
    /// The three static locks serialize, in order, the library folder handler, the identifier file
    /// handler and the timer restart in the change handler.
    /// </summary>
    private static readonly object              libraryLock = new object();
    private static readonly object              identifierLock = new object();
    private static readonly object              timerLock = new object();
    /// <summary>
    /// Static debounce timer shared by all instances; every queued change restarts its 10-second
    /// countdown, and OnBackupTimerElapsed stops it before working.
    /// </summary>
    private static readonly Timer           backupTimer              = new Timer(TimeSpan.FromSeconds(10));
    /// <summary>
    /// Static concurrent bag because change handlers add to it from thread-pool tasks while the
    /// timer thread drains it.
    /// </summary>
    private static readonly ConcurrentBag<string> pendingPaths = new ConcurrentBag<string>();

    /// <summary>
    /// Backs up an existing UI folder directly: savegamePath is the given path, and
    /// gameBackupFolder is a sanitized subfolder of the "EsoUI Handler" folder under the backup
    /// root.
    /// </summary>
    public void StartBackupFromDirectory(string esouiPath, string handlerBackupId, string hostGameIdentifierAsString)
    {
        // Runs before validation, so gameName, hostGameIdentifierText and the age-based pruning are
        // set and done even when the checks below return early.
        SetHelperValuesForProcessVariants(string.Empty, handlerBackupId, hostGameIdentifierAsString);

        if (string.IsNullOrEmpty(handlerBackupId))
        {
            LastErrorMessage = "EsoFoundryBackupFolderId missing. Process wrongly implemented.";
            return;
        }

        if (!Directory.Exists(esouiPath))
        {
            LastErrorMessage = "EsoUI path does not exist. Process wrongly implemented.";
            return;
        }

        // Splitting on invalid file name characters and joining the parts removes them, so an id
        // such as "a:b" becomes the folder "ab".
        gameBackupFolder = Path.Combine(GetSelfBackupPath(), "EsoUI Handler", string.Concat(handlerBackupId.Split(Path.GetInvalidFileNameChars())));
        Directory.CreateDirectory(gameBackupFolder);

        savegamePath = esouiPath;
        StartMonitoringSavegamePathAsync();
    }

    /// <summary>
    /// A null or empty working directory returns silently without setting LastErrorMessage.
    /// </summary>
    public void StartBackupFromGameSaves(string? workingDirectory, string esoCodeExternalBackupId, string hostGameIdentifierAsString)
    {
        if (string.IsNullOrEmpty(workingDirectory))
        {
            return;
        }

        gameWorkingDirectory = workingDirectory;

        SetHelperValuesForProcessVariants(workingDirectory, esoCodeExternalBackupId, hostGameIdentifierAsString);
        var codeExternalUIDirectory = GameSourceOne.EsoCodeExternalUiDirectory;

        if (!Directory.Exists(codeExternalUIDirectory))
        {
            LastErrorMessage = "CodeExternal UI doesn't exist";
            return;
        }

        gameBackupFolder = Path.Combine(GetSelfBackupPath(), "CodeExternal Handler", gameWorkingDirectory);
        Directory.CreateDirectory(gameBackupFolder);

        var settingsPath = Path.Combine(codeExternalUIDirectory, "SavedSettings");

        if (!Directory.Exists(settingsPath))
        {
            LastErrorMessage = "CodeExternal savegame directory doesn't exist.";
            return;
        }

        // Profile folders are ordered by last access time, newest first, so index 0 is the most
        // recently used profile.
        var esoCodeExternalProfileObjects = new DirectoryInfo(settingsPath).GetDirectories().ToList().OrderByDescending(p => p.LastAccessTimeUtc).ToList();

        if (esoCodeExternalProfileObjects.Count == 0)
        {
            LastErrorMessage = "CodeExternal profile doesn't exist.";
            return;
        }

        // The watched path joins the newest profile name and gameWorkingDirectory between fixed
        // table strings; it is not checked here, because the monitor waits for it to exist.
        var esoCodeExternalSavegamePath = Path.Combine(codeExternalUIDirectory,
                                                       $"{ResourceStringTable.GetString(105025695)}{esoCodeExternalProfileObjects[0].Name}{ResourceStringTable.GetString(105025708)}{gameWorkingDirectory}{ResourceStringTable.GetString(105025708)}");

        savegamePath = esoCodeExternalSavegamePath;
        StartMonitoringSavegamePathAsync();
    }

    /// <summary>
    /// Resolves a save folder from the app's .lua settings under a publisher folder in
    /// LocalApplicationData, or waits for library changes when there are no .lua files.
    /// </summary>
    public void WatchLocalAppDataSaves(string appName, string backupId, string hostGameIdentifierAsString)
    {
        if (string.IsNullOrEmpty(appName))
        {
            return;
        }

        watchedAppName = appName;

        SetHelperValuesForProcessVariants(appName, backupId, hostGameIdentifierAsString);

        var libsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ResourceStringTable.GetString(105025716));

        string? appData = null;

        if (!Directory.Exists(libsPath))
        {
            LastErrorMessage = "LibrariesApp publisher directory doesn't exist.";
            return;
        }

        // Every publisher folder is checked and the last one that holds the app folder wins, so
        // with several matches the enumeration order decides.
        foreach (var publisherPath in Directory.GetDirectories(libsPath))
        {
            var appPath = Path.Combine(publisherPath, appName, ResourceStringTable.GetString(105025538));

            if (Directory.Exists(appPath))
            {
                appData = appPath;
            }
        }

        // When no publisher matched, appData is null, and Directory.Exists returns false for null,
        // so this branch reports the missing folder.
        if (!Directory.Exists(appData))
        {
            LastErrorMessage = "LibrariesApp appdata directory doesn't exist.";
            return;
        }

        gameBackupFolder = Path.Combine(GetSelfBackupPath(), "Libraries", appName);

        Directory.CreateDirectory(gameBackupFolder);

        // Each .lua file is parsed for CharacterProfilePath; a later file overwrites the
        // savegamePath set by an earlier one, and a file that throws is skipped so the rest are
        // still read.
        var luaFileList = Directory.GetFiles(appData!, "*.lua");

        if (luaFileList.Length > 0)
        {
            foreach (var filePath in luaFileList)
            {
                try
                {
                    var archive = new SnapshotArchive(filePath, FlagSet.CreateDefault());
                    archive.Run();

                    if (archive.Registry().GetValues().TryGetValue("CharacterProfilePath", out string path))
                    {
                        path = NormalizeSpecialFolderPath(path);

                        if (!Directory.Exists(path))
                        {
                            // A path that does not exist yet starts a background poll that assigns
                            // savegamePath once the folder appears.
                            StartListeningForCharacterProfilePathAssignment(path);
                        }
                        else
                        {
                            savegamePath = path;
                        }
                    }
                }
                catch
                {
                    /*Ignore*/
                }
            }
        }
        else
        {
            // Without .lua files, the publisher tree is watched, and the first parsable changed
            // file that contains the key sets savegamePath.
            libraryWatcher.Path                  =  libsPath;
            libraryWatcher.IncludeSubdirectories =  true;
            libraryWatcher.Changed               += HandleLibraryFolderChanged;
            libraryWatcher.EnableRaisingEvents   =  true;
        }

        // Called in both branches; if savegamePath is still unset or missing, the monitor keeps
        // polling until it appears or stopRequested is set.
        StartMonitoringSavegamePathAsync();
    }

    /// <summary>
    /// Fire-and-forget poll that checks every 2 seconds until the folder exists, then assigns it to
    /// savegamePath, or gives up when stopRequested is set; an empty path, for example from an
    /// unrecognised prefix, returns at once.
    /// </summary>
    private async void StartListeningForCharacterProfilePathAssignment(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return;
        }

        SessionState.LogError(ResourceStringTable.GetString(105027095) + filePath);

        while (!stopRequested)
        {
            if (Directory.Exists(filePath))
            {
                savegamePath = filePath;
                return;
            }

            await Task.Delay(2000);
        }
    }

    /// <summary>
    /// Parses a changed library file for CharacterProfilePath and assigns the normalized folder to
    /// savegamePath.
    /// </summary>
    private void HandleLibraryFolderChanged(object sender, FileSystemEventArgs e)
    {
        // Unlocked fast exit; the same check is repeated inside the lock because several watcher
        // events can arrive at once.
        if (libraryParsed)
        {
            return;
        }

        if (!e.FullPath.Contains(watchedAppName!))
        {
            return;
        }

        lock (libraryLock)
        {
            if (libraryParsed)
            {
                return;
            }

            try
            {
                libraryParsed = true;

                var archive = new SnapshotArchive(e.FullPath, FlagSet.CreateDefault());
                archive.Run();

                if (archive.Registry().GetValues().TryGetValue("CharacterProfilePath", out string path))
                {
                    path = NormalizeSpecialFolderPath(path);

                    if (!Directory.Exists(path))
                    {
                        // A missing folder is thrown into the catch below, which logs it and
                        // clears libraryParsed so the next change event tries again.
                        throw new Exception(ResourceStringTable.GetString(105025631) + path + "' doesn't exist.");
                    }

                    savegamePath = path;
                }
                else
                {
                    libraryParsed = false;
                }
            }
            catch (Exception ex)
            {
                SessionState.LogError($"Error while monitoring LibrariesApp  folder for {gameName}. {ex.Message}");

                libraryParsed = false;
            }
        }
    }

    /// <summary>
    /// Strips a marker, turns forward slashes into backslashes and replaces one leading token with
    /// a real folder. For example, "|R1OAMING/Game/Save" becomes "|R1OAMING\Game\Save" and then the
    /// ApplicationData folder followed by "\Game\Save".
    /// </summary>
    private string? NormalizeSpecialFolderPath(string? path)
    {
        if (path?.Contains("|srsl;srsl0", StringComparison.InvariantCultureIgnoreCase) == true)
        {
            path = path.Replace("|srsl;srsl0", string.Empty, true, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (path?.Contains('/') == true)
        {
            path = path.Replace('/', '\\');
        }

        // An empty or null path is returned unchanged, before any prefix checks.
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }

        if (path.StartsWith("|S0SROAMING", StringComparison.OrdinalIgnoreCase))
        {
            // This token maps to the parent of ApplicationData rather than ApplicationData itself.
            return path.Replace("|S0SROAMING", Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))!.FullName, true, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (path.StartsWith("|R1OAMING", StringComparison.OrdinalIgnoreCase))
        {
            return path.Replace("|R1OAMING", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), true, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (path.StartsWith("|S0UOCAL", StringComparison.OrdinalIgnoreCase))
        {
            return path.Replace("|S0UOCAL", hostGameIdentifierText!);
        }

        if (path.StartsWith("|S0USERPROFILE", StringComparison.OrdinalIgnoreCase))
        {
            return path.Replace("|S0USERPROFILE", Path.Combine(new[]{ Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) }), true, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (path.StartsWith("|R1UNDOWS", StringComparison.OrdinalIgnoreCase))
        {
            return path.Replace("|R1UNDOWS", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "desktop"), true, System.Globalization.CultureInfo.InvariantCulture);
        }

        if (path.StartsWith("|TSPRAPSEN", StringComparison.OrdinalIgnoreCase))
        {
            return path.Replace("|TSPRAPSEN", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), true, System.Globalization.CultureInfo.InvariantCulture);
        }

        // A non-empty path with no known prefix is logged and turned into an empty string, which
        // callers then treat as a folder that does not exist.
        SessionState.LogError($"Savegame backup masterpath '{gameName}' contains invalid special folder paths: '{path}");

        return string.Empty;
    }

    /// <summary>
    /// Status line shown to the user for both errors and progress; change notification is raised
    /// only when the text actually changes.
    /// </summary>
    public string LastErrorMessage
    {
        get => lastErrorMessage;
        set
        {
            if (value == lastErrorMessage)
            {
                return;
            }

            lastErrorMessage = value;
            OnPropertyChanged(nameof(LastErrorMessage));
        }
    }

    public string? CurrentBackupPath
    {
        get => currentBackupPath;
        set
        {
            if (value == currentBackupPath)
            {
                return;
            }

            currentBackupPath = value;
            OnPropertyChanged(nameof(CurrentBackupPath));
            // Forces WPF to re-query CanExecute so OpenBackupPathFolderCommand enables once a
            // backup path is known.
            CommandManager.InvalidateRequerySuggested();
        }
    }

    public bool IsEnabled
    {
        get => isEnabled;
        set
        {
            if (value == isEnabled)
            {
                return;
            }

            isEnabled = value;

            // Turning protection on clears any earlier error text.
            if (value)
            {
                LastErrorMessage = string.Empty;
            }

            OnPropertyChanged(nameof(IsEnabled));
        }
    }

    /// <summary>
    /// Returns the backup root and creates it on every call; when the setting is empty, a default
    /// under My Documents is written back into the settings first.
    /// </summary>
    private static string GetSelfBackupPath()
    {
        if (string.IsNullOrEmpty(UserSettings.AppSettings.SavegameBackupFolder))
        {
            UserSettings.AppSettings.SavegameBackupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "MyAddOns", "SyraVo");
        }

        Directory.CreateDirectory(UserSettings.AppSettings.SavegameBackupFolder);

        return UserSettings.AppSettings.SavegameBackupFolder;
    }

    /// <summary>
    /// Resolves the game settings folder from the install directory and a registry base path value,
    /// then reads the identifier file to pick the save location.
    /// </summary>
    public void StartBackupForGame(int hostGameIdentifier, string backupId, string hostGameIdentifierAsString)
    {
        if (hostGameIdentifier <= 0 || startedForRun)
        {
            return;
        }

        // A fresh run: the stop flag of the last run is lifted, and its save folder is found anew.
        startedForRun = true;
        stopRequested = false;
        savegamePath = null;
        hostGameId = hostGameIdentifier;
        SetHelperValuesForProcessVariants(hostGameIdentifier.ToString(), backupId, hostGameIdentifierAsString);

        if (InstalledGameScanner2.InstallDirectory?.Exists != true)
        {
            LastErrorMessage = "Please install Eso before using Savegame backup.";
            return;
        }

        using var whereIsEso = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ResourceStringTable.GetString(105026280));

        if (whereIsEso == null)
        {
            LastErrorMessage = "Please set the base Eso path before using Savegame backup.";
            return;
        }

        // The unboxing cast needs the registry value to be stored as a 32-bit integer; a value of
        // any other type makes this cast throw.
        var basePathValue = (int?)whereIsEso.GetValue("basepath");

        if (!basePathValue.HasValue)
        {
            LastErrorMessage = "Please set the base Eso path before using Savegame backup.";
            return;
        }

        gameBackupFolder = Path.Combine(GetSelfBackupPath(), "HostGame", hostGameId.ToString());
        Directory.CreateDirectory(gameBackupFolder);

        gameSettingsDirectory = Path.Combine(InstalledGameScanner2.InstallDirectory.FullName,
                           $"{ResourceStringTable.GetString(105026152)}{basePathValue}{ResourceStringTable.GetString(105025708)}{hostGameIdentifier}");

        var backupIdentifierPath = Path.Combine(gameSettingsDirectory, "URLOpenFileLastFolder.txt");

        // An identifier file with no parsed children arms identifierWatcher and waits for the file
        // to change; a parsable file starts the backup system now.
        if (File.Exists(backupIdentifierPath))
        {
            var content = PairParser.ParseObject(File.ReadAllText(backupIdentifierPath));

            if (content == null || content.GetChildren().Count == 0)
            {
                backupSystemStarted                       =  false;
                identifierWatcher.Path                  =  gameSettingsDirectory;
                identifierWatcher.Changed               += HandleIdentifierFileFound;
                identifierWatcher.EnableRaisingEvents   =  true;
                identifierWatcherArmed                       =  true;
            }
            else if (!TryStartSavegameBackupSystem(content))
            {
                return;
            }
        }
        else
        {
            LastErrorMessage = "Backup identifier file doesn't exist. Please launch Eso Client not from launcher.";
            return;
        }

        // On the waiting path savegamePath is usually still empty, so the method returns here and
        // HandleIdentifierFileFound starts monitoring later. A Client location that was not found
        // also ends here.
        if (string.IsNullOrEmpty(savegamePath))
        {
            LastErrorMessage = "Masterpath hasn't been set. Process wrongly implemented.";
            return;
        }

        StartMonitoringSavegamePathAsync();
    }

    /// <summary>
    /// Sets gameName and hostGameIdentifierText and prunes old zips by age. gameName falls back to
    /// the known game whose ProductId equals guid only when backupId is null, not when it is empty.
    /// </summary>
    private void SetHelperValuesForProcessVariants(string guid, string? backupId, string hostGameIdentifierAsString)
    {
        stopRequested = false;

        gameName = backupId ?? PollingCache.KnownGames.FirstOrDefault(p => p.ProductId == guid)?.GameName;

        hostGameIdentifierText = hostGameIdentifierAsString;

        if (UserSettings.AppSettings.AutoDeleteOldSavegameFiles)
        {
            // Searches the whole backup root up to three levels deep, so age pruning covers every
            // game's backups, not only this one's.
            var fileInfos = new DirectoryInfo(GetSelfBackupPath()).GetFiles("*.zip", new EnumerationOptions {RecurseSubdirectories = true, IgnoreInaccessible = true, MaxRecursionDepth = 3});

            for (var i = 0; i < fileInfos.Length; i++)
            {
                var file = fileInfos[i];

                // A zip is deleted once its age reaches DaysToKeepSavegameFiles. For example, with
                // 7 days, a zip created 7.5 days ago fails 7.5 < 7 and is removed. Delete failures
                // are logged and skipped.
                if (!((DateTime.UtcNow - file.CreationTimeUtc).TotalDays < UserSettings.AppSettings.DaysToKeepSavegameFiles))
                {
                    try
                    {
                        File.Delete(file.FullName);
                    }
                    catch (Exception ex)
                    {
                        SessionState.LogInfo("Could not automatically delete backup file " + file.FullName + ". " + ex.Message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the parsed identifier children: the first is skipped, the rest become entries of key
    /// and valueItem, and the idItem of the second chooses the base folder in savegamePath.
    /// savegamePath then narrows to the common folder of the entries.
    /// </summary>
    private bool TryStartSavegameBackupSystem(NameTree? id)
    {
        if (id == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(gameBackupFolder))
        {
            return false;
        }

        var fileEnumerator = id.GetChildren();

        var     i               = 0;
        var     entries         = new List<PropertyEnumeratorEntry>();
        var     protectionState = SavegameLocationEnum.InvalidLocation;
        string? knownUic2       = null;

        foreach (var fileObject in fileEnumerator)
        {
            i++;

            if (i == 1)
            {
                continue;
            }

            entries.Add(new PropertyEnumeratorEntry(fileObject.Key, fileObject.Value.FindValue("valueItem")));

            // Only the second child is read for the location id; an unparsable or undefined id
            // leaves protectionState at InvalidLocation.
            if (i == 2)
            {
                knownUic2 = fileObject.Value.FindValue("idItem");

                if (!int.TryParse(knownUic2, out var idUic))
                {
                    continue;
                }

                if (Enum.IsDefined(typeof(SavegameLocationEnum), idUic))
                {
                    protectionState = (SavegameLocationEnum) idUic;

                    switch (protectionState)
                    {
                        case SavegameLocationEnum.MyAddons:
                            savegamePath = gameSettingsDirectory;
                            continue;

                        case SavegameLocationEnum.MyAddonsClient:
                            savegamePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                            continue;

                        case SavegameLocationEnum.Desktop:
                            savegamePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "desktop");
                            continue;

                        // Walks up from hostGameIdentifierText until it finds a folder whose parent
                        // is "live" and whose grandparent is "UserSettings". For
                        // hostGameIdentifierText = X\UserSettings\live\P\S, the steps visit P and
                        // then live, so savegamePath becomes X\UserSettings\live\P.
                        case SavegameLocationEnum.Client:
                            if (string.IsNullOrEmpty(hostGameIdentifierText))
                            {
                                continue;
                            }

                            var dirInfo = new DirectoryInfo(hostGameIdentifierText);

                            // The walk runs only while savegamePath is empty and ends when the root
                            // has no parent.
                            while (string.IsNullOrEmpty(savegamePath))
                            {
                                if (dirInfo == null)
                                {
                                    break;
                                }

                                var   foundDirParent               = dirInfo.FullName;
                                dirInfo = Directory.GetParent(dirInfo.FullName);

                                if (dirInfo?.Name != "live")
                                {
                                    continue;
                                }

                                if (Directory.GetParent(dirInfo!.FullName)?.Name == "UserSettings")
                                {
                                    savegamePath = foundDirParent;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(savegamePath))
                            {
                                continue;
                            }

                            LastErrorMessage = $"Savegame directory '{hostGameIdentifierText}' doesn't exist.";
                            continue;

                        case SavegameLocationEnum.RoamingData:
                            savegamePath      = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            continue;

                        case SavegameLocationEnum.LocalData:
                            savegamePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                            continue;

                        case SavegameLocationEnum.LocalMicrosoft:
                            savegamePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Microsoft";
                            break;

                        default:
                            continue;
                    }
                }
            }
        }

        // The longest shared prefix of all entry values becomes the relative save path; when
        // nothing is shared, the entry with the highest index is used instead, except for
        // MyAddons.
        var protectionStateName = entries.Count > 0 ? GetCommonScubaStringPath(entries) : string.Empty;

        if (string.IsNullOrEmpty(protectionStateName) && entries.Count > 0 && protectionState != SavegameLocationEnum.MyAddons)
        {
            protectionStateName = entries.OrderByDescending(p => p.GetIndex()).ToArray()[0].GetValue();
        }

        // No usable location id was found, so the id is reported and the caller stops.
        if (protectionState == SavegameLocationEnum.InvalidLocation)
        {
            SessionState.LogInfo(@$"Location of savegame not properly defined or not readable in {hostGameId}\{knownUic2}");
            LastErrorMessage = "EsoLoc bcus " + knownUic2;

            return false;
        }

        // An empty savegamePath skips this block, yet the method still returns true, so callers
        // must check savegamePath themselves.
        if (!string.IsNullOrEmpty(savegamePath))
        {
            // GetDirectoryName drops the last segment, which is treated as a file name. For
            // example, savegamePath C:\D with "live\Saves\slot" gives C:\D\live\Saves.
            var combine = Path.GetDirectoryName(Path.Combine(savegamePath, protectionStateName!));

            // For MyAddons, a missing folder is retried with "live" inserted before the relative
            // path.
            if (!Directory.Exists(combine) && protectionState == SavegameLocationEnum.MyAddons && !protectionStateName!.StartsWith("live"))
            {
                combine = Path.GetDirectoryName(Path.Combine(savegamePath, "live", protectionStateName));
            }

            savegamePath = combine;

            // Writes the resolved folder into the location file and creates an empty .log file
            // named after the sanitized gameName; StartMonitoringSavegamePathAsync writes both
            // again.
            var esoLocLocation = Path.Combine(gameBackupFolder, "EsoLocationFile.txt");
            File.WriteAllText(esoLocLocation, @$"{savegamePath}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}Open this file with notepad and delete this line in order to start monitoring editing actions.{Environment.NewLine}{ResourceStringTable.GetString(105024717)}");

            if (!string.IsNullOrEmpty(gameName))
            {
                File.WriteAllText(Path.Combine(gameBackupFolder, string.Concat(gameName.Split(Path.GetInvalidFileNameChars())) + ".log"), string.Empty);
            }
        }

        return true;
    }

    /// <summary>
    /// Runs on a watcher thread, and the lock serializes it; the 1-second sleep gives the writer
    /// time to finish before the file is read.
    /// </summary>
    private void HandleIdentifierFileFound(object sender, FileSystemEventArgs e)
    {
        lock (identifierLock)
        {
            if (backupSystemStarted)
            {
                return;
            }

            Thread.Sleep(1000);

            try
            {
                var serverKnowledge = PairParser.ParseObject(File.ReadAllText(e.FullPath));

                if (serverKnowledge == null || serverKnowledge.GetChildren().Count == 0)
                {
                    return;
                }

                if (!TryStartSavegameBackupSystem(serverKnowledge))
                {
                    return;
                }

                // After success the watcher is switched off and the static backupSystemStarted
                // blocks any further runs, even from other instances.
                identifierWatcher.EnableRaisingEvents = false;

                backupSystemStarted                     = true;

                // Monitoring is started on the UI thread because it sets bound properties.
                System.Windows.Application.Current.Dispatcher.Invoke(() => StartMonitoringSavegamePathAsync());
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Attaches the timer handler, marks protection as on, loads the skip patterns, then polls
    /// every 2 seconds until savegamePath exists before arming savegameWatcher.
    /// </summary>
    private async void StartMonitoringSavegamePathAsync()
    {
        backupTimer.Elapsed += OnBackupTimerElapsed;

        timerArmed         = true;

        IsEnabled   = true;

        if (UserSettings.AppSettings.SavegameProtectionPlaySound)
        {
            EventNotifier.SystemNotification(EventNotifier.NativeHandle.IntelligentSavegameProtectionStarted, false);
        }

        // Cleared before reloading, so a repeated start does not keep the patterns from an earlier
        // run.
        excludedPatterns.Clear();

        var previousBackupsPath = Path.Combine(gameBackupFolder ?? string.Empty, "PreviousWrittenBackups.txt");

        if (File.Exists(previousBackupsPath))
        {
            var strings = File.ReadAllLines(previousBackupsPath);

            // Every line except those starting "Last update: " becomes a skip pattern, including
            // the other header lines of the default file once it has been written.
            foreach (var s in strings)
            {
                if (!s.StartsWith("Last update: "))
                {
                    excludedPatterns.Add(s);
                }
            }
        }
        else
        {
            File.WriteAllText(previousBackupsPath, $"Please do only use it as alias for the displayed directory {Environment.NewLine}" +
                                                   $"Savegames written so far: {Environment.NewLine}" +
                                                   $"First savegame written: {Environment.NewLine}" +
                                                   $"Last savegame written: {Environment.NewLine}" +
                                                   "Last update: ");
        }

        CurrentBackupPath = gameBackupFolder;

        // savegamePath may be set later by a background poll or a watcher handler; this loop ends
        // when that folder exists or when StopBackup sets stopRequested.
        while (!stopRequested && !Directory.Exists(savegamePath))
        {
            await Task.Delay(2000);
        }

        if (!stopRequested)
        {
            var esoLocLocation = Path.Combine(gameBackupFolder!, "EsoLocationFile.txt");
            File.WriteAllText(esoLocLocation, @$"{savegamePath}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}Open this file with notepad and delete this line in order to start monitoring editing actions.{Environment.NewLine}{ResourceStringTable.GetString(105027437)}");

            if (!string.IsNullOrEmpty(gameName))
            {
                File.WriteAllText(Path.Combine(gameBackupFolder!, string.Concat(gameName.Split(Path.GetInvalidFileNameChars())) + ".log"), string.Empty);
            }

            savegameWatcher.Path                 =  savegamePath!;
            savegameWatcher.Changed              += HandleRelevantFileChangeEvent;
            savegameWatcher.Created              += HandleRelevantFileChangeEvent;
            savegameWatcher.Renamed              += HandleRelevantFileChangeEvent;
            savegameWatcher.InternalBufferSize   =  1024 * 64;
            // saveWatcherArmed is set before enabling, so StopBackup detaches these handlers even
            // if an event is already in flight.
            saveWatcherArmed                      =  true;
            savegameWatcher.EnableRaisingEvents  =  true;
        }
    }

    /// <summary>
    /// Moves the work to the thread pool so the watcher's buffer drains quickly; folders and names
    /// that match an excludedPatterns pattern are dropped, and everything else is queued for the
    /// next backup.
    /// </summary>
    private void HandleRelevantFileChangeEvent(object sender, FileSystemEventArgs e)
    {
        Task.Run(() =>
                 {
                     if (Directory.Exists(e.FullPath))
                     {
                         return;
                     }

                     foreach (var file in excludedPatterns)
                     {
                         // e.Name is relative to savegamePath; MatchesSimpleExpression supports *
                         // and ? and ignores case by default.
                         if (FileSystemName.MatchesSimpleExpression(file, e.Name!))
                         {
                             return;
                         }
                     }

                     // The path is queued outside the lock; the lock only serializes the timer
                     // restart.
                     pendingPaths.Add(e.FullPath);

                     lock (timerLock)
                     {
                         if (stopRequested)
                         {
                             return;
                         }

                         System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                                                              {
                                                                                  if(stopRequested)
                                                                                       return;
                                                                                   LastErrorMessage = "Savegame has been edited.";

                                                                                   try
                                                                                   {
                                                                                       // Stop and then Start resets the 10-second
                                                                                       // countdown, so the backup runs 10 seconds after the
                                                                                       // last change. Writes at 0, 4 and 9 seconds give one
                                                                                       // backup at about 19 seconds.
                                                                                       backupTimer.Stop();
                                                                                       backupTimer.Start();
                                                                                   }
                                                                                   catch (ObjectDisposedException)
                                                                                   {
                                                                                   }
                                                                              });
                     }
                 });
    }

    /// <summary>
    /// Runs on a thread-pool thread; the timer is stopped first so it does not fire again while a
    /// backup is in progress.
    /// </summary>
    private void OnBackupTimerElapsed(object? state, ElapsedEventArgs e)
    {
        backupTimer.Stop();

        if (string.IsNullOrEmpty(gameBackupFolder))
        {
            return;
        }

        if (string.IsNullOrEmpty(savegamePath))
        {
            return;
        }

        // Takes a snapshot of queued paths that still exist and then empties the bag; duplicate
        // events for the same file stay in the array.
        var relevantPaths = pendingPaths.Where(name => File.Exists(name) || Directory.Exists(name)).ToArray();

        pendingPaths.Clear();

        if (relevantPaths.Length == 0)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() => { LastErrorMessage = "Savegame hasn't been edited."; });
            return;
        }

        System.Windows.Application.Current.Dispatcher.Invoke(() => { LastErrorMessage = "Creating savegame backup."; });

        var now         = DateTime.Now;
        var filename    = GetBackupFileName(now);
        var backupPath  = Path.Combine(gameBackupFolder, filename);

        try
        {
            if (!TryCreateZipArchive(backupPath, relevantPaths, savegamePath, out var error))
            {
                throw new Exception(error);
            }

            SessionState.LogInfo("Created savegame backup for " + (gameName ?? hostGameId.ToString()) + ": " + backupPath);

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                                                 {
                                                                     ErrorReporter.Report("Created savegame backup for " + (gameName ?? hostGameId.ToString()) + ": " + backupPath, string.Empty);

                                                                     if (!soundPlayed && UserSettings.AppSettings.SavegameProtectionPlaySound)
                                                                     {
                                                                         EventNotifier.SystemNotification(EventNotifier.NativeHandle.SavegameProtected, false);

                                                                         if (UserSettings.AppSettings.SavegameProtectedPlaySoundOnlyOnce)
                                                                         {
                                                                             soundPlayed = true;
                                                                         }
                                                                     }
                                                                 });

            PruneBackups(gameBackupFolder, gameName ?? hostGameId.ToString(), UserSettings.AppSettings.KeepLastAmountOfSavegameBackups, UserSettings.AppSettings.MaxMbOfSavegameBackupsPerGame);
        }
        catch (Exception ex)
        {
            SessionState.LogInfo("Could not create " + (gameName ?? hostGameId.ToString()) + " Esoloc backup. " + ex.Message);
            System.Windows.Application.Current.Dispatcher.Invoke(() => { ErrorReporter.Report("Could not create " + (gameName ?? hostGameId.ToString()) + " Esoloc backup. " + ex.Message, string.Empty); });
        }

        // This status is set after both success and failure.
        System.Windows.Application.Current.Dispatcher.Invoke(() => { LastErrorMessage = "Savegame protected."; });
    }

    /// <summary>
    /// The name uses local date and time parts without zero padding, joined by a table string,
    /// so the hour 9 is written as "9".
    /// </summary>
    internal static string GetBackupFileName(DateTime now)
    {
        return $"{now.Year}_{now.Month}_{now.Day}{ResourceStringTable.GetString(105024618)}{now.Hour}_{now.Minute}_{now.Second}.zip";
    }

    /// <summary>
    /// Prunes one game's backup folder by count and then by total size (the settings
    /// KeepLastAmountOfSavegameBackups and MaxMbOfSavegameBackupsPerGame); gameName is only for
    /// the log.
    /// </summary>
    internal static void PruneBackups(string backupFolder, string gameName, int keepLastAmount, int maxMb)
    {
        // Removes the oldest zips by last write time until no more than
        // keepLastAmount remain; the first delete failure is logged and ends
        // this pass.
        var fileInfos = new DirectoryInfo(backupFolder).GetFiles("*.zip").OrderBy(p => p.LastWriteTimeUtc).ToList();

        var amountSavegames = fileInfos.Count;

        while (amountSavegames > keepLastAmount)
        {
            try
            {
                File.Delete(fileInfos[0].FullName);
                fileInfos.RemoveAt(0);
                amountSavegames = fileInfos.Count;
            }
            catch (Exception e2)
            {
                SessionState.LogInfo("Could not delete " + gameName + "backup file. " + e2.Message);
                break;
            }
        }

        // Re-lists the folder on each pass and deletes the oldest zip while the total size is
        // at or above the limit. For example, 120 MB against a 100 MB limit deletes the oldest
        // until the total falls below 100. A limit of 0 removes every zip, including the new
        // one.
        while (true)
        {
            fileInfos = new DirectoryInfo(backupFolder).GetFiles("*.zip").OrderBy(p => p.LastWriteTimeUtc).ToList();

            if (fileInfos.Count <= 0)
            {
                break;
            }

            if (!(CalculateHasGreattSizeOfFolder(fileInfos.Sum(p => p.Length)) >= maxMb))
            {
                break;
            }

            File.Delete(fileInfos[0].FullName);
        }
    }

    /// <summary>
    /// Each file is stored under its path relative to originPath, so the folder layout inside the
    /// zip matches the save folder. Any exception is returned as its message together with false.
    /// </summary>
    private static bool TryCreateZipArchive(string destinationArchiveFileName, string[] sourceDirectory, string originPath, out string error)
    {
        error = string.Empty;

        try
        {
            using var archive  = ZipFile.Open(destinationArchiveFileName, ZipArchiveMode.Create);

            foreach (var file in sourceDirectory)
            {
                archive.CreateEntryFromFile(file, Path.GetRelativePath(originPath, file));
            }

            return true;
        }
        catch (Exception e)
        {
            error = e.Message;
        }

        return false;
    }

    #region IDisposable support

    /// <summary>
    /// Sets stopRequested first so that polling loops and in-flight handlers stop, then detaches
    /// only the handlers recorded by timerArmed, saveWatcherArmed, identifierWatcherArmed and
    /// libraryWatcherArmed. The static backupSystemStarted and pendingPaths are not reset here.
    /// </summary>
    public void StopBackup()
    {
        stopRequested = true;

        if (timerArmed)
        {
            if (backupTimer != null)
            {
                backupTimer.Stop();
                backupTimer.Elapsed -= OnBackupTimerElapsed;
            }
        }

        if (saveWatcherArmed)
        {
            if (savegameWatcher != null)
            {
                savegameWatcher.EnableRaisingEvents =  false;
                savegameWatcher.Changed             -= HandleRelevantFileChangeEvent;
                savegameWatcher.Created             -= HandleRelevantFileChangeEvent;
                savegameWatcher.Renamed             -= HandleRelevantFileChangeEvent;
            }
        }

        if (identifierWatcherArmed)
        {
            if (identifierWatcher != null)
            {
                identifierWatcher.EnableRaisingEvents = false;
                identifierWatcher.Changed             -= HandleIdentifierFileFound;
            }
        }
        
        if (libraryWatcherArmed)
        {
            libraryWatcher.EnableRaisingEvents = false;
            libraryWatcher.Changed             -= HandleLibraryFolderChanged;
        }

        soundPlayed           = false;
        startedForRun           = false;
        IsEnabled     = false;
        LastErrorMessage = string.Empty;
    }

    /// <summary>
    /// backupTimer is static and shared by every instance, so it is not disposed here.
    /// </summary>
    public void Dispose()
    {
        StopBackup();

        stopRequested = true;

        savegameWatcher?.Dispose();
        identifierWatcher?.Dispose();

        GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Converts bytes to megabytes with float division; for example, 5,242,880 bytes gives 5.0.
    /// </summary>
    private static double CalculateHasGreattSizeOfFolder(long bytes)
    {
        var megabytes = bytes / 1024f / 1024f;

        return megabytes;
    }

    /// <summary>
    /// A new command is built on every get; it runs the active view's settings dialog command and
    /// has no CanExecute check.
    /// </summary>
    public RelayCommand GenerateDebugFileCommand => new RelayCommand(p => { ActiveViewLocator.GetViewDataContext()?.ShowSettingsDialogCommand.Execute(null); }, null);

    public RelayCommand OpenBackupPathFolderCommand => new RelayCommand(OpenFolderPath, CanOpenFolderPath);

    /// <summary>
    /// Returns the longest character prefix shared by all entry values; the list must not be empty.
    /// For example, "live\S\a" and "live\S\b" give "live\S\".
    /// </summary>
    private static string GetCommonScubaStringPath(List<PropertyEnumeratorEntry> parents)
    {
        var minLength = parents[0].GetValue().Length;

        for (var i = 1; i < parents.Count; i++)
        {
            minLength = Math.Min(minLength, parents[i].GetValue().Length);

            for (var j = 0; j < minLength; j++)
            {
                if (parents[i].GetValue()[j] != parents[0].GetValue()[j])
                {
                    minLength = j;
                    break;
                }
            }
        }

        return parents[0].GetValue().Substring(0, minLength);
    }

    private void OpenFolderPath(object obj)
    {
        // Shell execution opens the folder in the system's default handler; the command is enabled
        // only while CurrentBackupPath is set.
        using var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(CurrentBackupPath!) {UseShellExecute = true});
    }

    private bool CanOpenFolderPath(object obj)
    {
        return !string.IsNullOrEmpty(CurrentBackupPath);
    }
}
