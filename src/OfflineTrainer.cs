/*
 * Builds a catalog entry for one trainer file on disk, filling the game name, trainer id and flag
 * from one of three sources. If the file's version info has the expected company name, those
 * values come from the version info. If not, they come from a metadata block after the last stub
 * marker in the file's bytes, or, for files with the offline suffix, from the file name and the
 * settings index. The cover image loads lazily on first binding and shows a placeholder until
 * then. Favourite state lives in the shared user settings, and deleting the file holds the
 * watcher's scan lock.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Media.Imaging;
using App;

/// <summary>
///     Data class representing an offline trainer file
/// </summary>
public sealed class OfflineTrainer : ViewModelBase
{
    internal string FilePath;
    /// <summary>
    /// Set only when the flag field in the embedded metadata matches the resource string; otherwise
    /// it stays false.
    /// </summary>
    internal bool IsFlagged;
    /// <summary>
    /// True when the bytes were read but no stub marker was found, so no metadata could be
    /// extracted.
    /// </summary>
    internal bool HasNoMarker;
    /// <summary>
    /// True when the full path ends with the offline suffix string; such files take their id and
    /// name from the file name instead of the file's bytes.
    /// </summary>
    internal bool IsOfflineFile;

    private readonly string gameName;

    internal string fallbackName;
    internal string FileName;
    internal string trainerId;
    internal FileInfo fileInfo;

    private BitmapSource gameCover;

    /// <summary>
    ///     Data class representing an offline trainer file
    /// </summary>
    public OfflineTrainer(FileInfo file)
    {
        fileInfo = file;
        FilePath = file.FullName;
        IsOfflineFile = file.FullName.EndsWith(ResourceStringTable.GetString(105019128));
        FileName = file.Name;

        // Read info from EXE file
        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(file.FullName);

        // Check whether file has company name
        if (versionInfo.CompanyName?.Equals(ResourceStringTable.GetString(105014665), StringComparison.OrdinalIgnoreCase) ?? false)
        {
            // Set trainer id from the product version
            if (int.TryParse(versionInfo.ProductVersion, out var version)) trainerId = version.ToString();

            // Set display name
            if (!string.IsNullOrEmpty(versionInfo.ProductName)) GameName = versionInfo.ProductName.Replace(ResourceStringTable.GetString(104996007), string.Empty);
        }
        else
        {
            if (!IsOfflineFile)
            {
                ReadOnlySpan<byte> metadata;

                ReadOnlySpan<byte> data = default;
                var readDone = false;
                // Reads the whole file, retrying every 50 ms on any error except a missing or
                // access-denied file, so a file still being written is waited for. A missing or
                // access-denied file ends the constructor early and skips the fallback name below.
                while (!readDone)
                    try
                    {
                        data = File.ReadAllBytes(FilePath).AsSpan();
                        readDone = true;
                    }
                    catch (FileNotFoundException)
                    {
                        return;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        return;
                    }
                    catch
                    {
                        Thread.Sleep(50);
                    }

                // The last occurrence of the marker is used, so an earlier match elsewhere in the
                // binary is ignored.
                var index = data.LastIndexOf(SessionState.StubName);
                if (index != -1)
                {
                    var start = index;
                    ReadOnlySpan<byte> marker = SessionState.StubName;

                    // Metadata starts 39 bytes past the end of the marker. For example, a marker
                    // at index 1000 that is 8 bytes long puts the first field at byte 1047.
                    metadata = data[(start + marker.Length + 16 + 23)..];

                    // A zero first byte means the block was never filled, so the defaults are
                    // kept.
                    if (metadata[0] != 0)
                    {
                        // Each field occupies a 64-byte slot, but only its first 63 bytes are
                        // decoded. The slots come in order: name, flag, id, then two more that are
                        // skipped.
                        GameName = Encoding.UTF8.GetString(metadata[..63]).Trim();
                        metadata = metadata[64..];


                        IsFlagged = Encoding.UTF8.GetString(metadata[..63]).Trim() == ResourceStringTable.GetString(104996022);
                        metadata = metadata[64..];

                        trainerId = Encoding.UTF8.GetString(metadata[..63]).Trim();
                        metadata = metadata[64..];

                        metadata = metadata[64..];
                        metadata = metadata[64..];
                    }
                }
                else
                {
                    HasNoMarker = true;
                }
            }
            else
            {
                // Derive the trainer id from the file name
                var name = Path.GetFileNameWithoutExtension(file.FullName);
                // Only the part before the first underscore is used as the id, so a file named
                // 1234_v2 gives the id 1234.
                trainerId = name.Contains('_') ? name.Split('_')[0] : name;

                // A name from the offline index takes priority; otherwise the raw file name is
                // shown. Both get the same suffix appended.
                GameName = UserSettings.AppSettings.OfflineTrainersIndex.ContainsKey(trainerId)
                    ? UserSettings.AppSettings.OfflineTrainersIndex[trainerId] + ResourceStringTable.GetString(104996035)
                    : name + ResourceStringTable.GetString(104996035);
            }
        }

        // Guarantees a non-empty name once construction completes normally, which is why
        // DisplayName usually returns GameName.
        if (string.IsNullOrEmpty(GameName)) GameName = ResourceStringTable.GetString(105009943);
    }

    /// <summary>
    ///     The name of the game as extracted from the EXE binary data
    /// </summary>
    public string GameName
    {
        get => gameName;
        init => gameName = value;
    }

    /// <summary>
    ///     File created timestamp
    /// </summary>
    public DateTime FileCreated
    {
        get => fileInfo.CreationTimeUtc;
    }

    /// <summary>
    ///     File Modified (last Written to) timestamp
    /// </summary>
    public DateTime FileModified
    {
        get => fileInfo.LastWriteTimeUtc;
    }

    /// <summary>
    ///     The user display name either game name from exe binary or filename if undetermined
    /// </summary>
    public string DisplayName
    {
        get
        {
            if (!string.IsNullOrEmpty(GameName)) return GameName;

            if (!string.IsNullOrEmpty(fallbackName)) return fallbackName;

            return ResourceStringTable.GetString(105009943);
        }
    }

    /// <summary>
    ///     The trainer cover image asset
    /// </summary>
    public BitmapSource GameCover
    {
        get
        {
            // While no cover is cached, each read starts another load and returns the enabled icon
            // as a placeholder.
            if (gameCover != null) return gameCover;

            LoadCover();
            return SessionState.EnabledIcon;
        }
        private set => gameCover = value;
    }

    private async void LoadCover()
    {
        // A non-numeric trainer id means no cover is requested, so the placeholder stays.
        if (int.TryParse(trainerId, out var id))
        {
            var cover = await UserSession.GetTrainerCover(id);
            if (cover != null)
            {
                GameCover = cover;
                // Raising the change makes bindings read the getter again, which now returns the
                // cached cover.
                OnPropertyChanged(ResourceStringTable.GetString(105038874));
            }
        }
    }

    /// <summary>
    ///     Favorite Flag for Trainer catalog UI
    /// </summary>
    public bool TrainerIsFavorite
    {
        get
        {
            // A trainer id that isn't numeric is looked up as -1, so the entry is identified by
            // FilePath together with that id.
            if (!int.TryParse(trainerId, out var id)) id = -1;

            return UserSettings.AppSettings.FavoriteTrainers.Contains(new TrainerEntry(id, Array.Empty<DistributionPlatform>(), string.Empty, true, FilePath, -1));
        }
        set
        {
            if (!int.TryParse(trainerId, out var id)) id = -1;

            // Returning when nothing changed prevents a duplicate add and an unneeded save.
            if (value == TrainerIsFavorite) return;

            if (value)
                UserSettings.AppSettings.FavoriteTrainers.Add(new TrainerEntry(id, Array.Empty<DistributionPlatform>(), DisplayName, true, FilePath, -1));
            else
                UserSettings.AppSettings.FavoriteTrainers.Remove(new TrainerEntry(id, Array.Empty<DistributionPlatform>(), string.Empty, true, FilePath, -1));

            OnPropertyChanged(ResourceStringTable.GetString(104996050));

            // The settings are saved after every real toggle, so the favourite survives a restart.
            UserSettings.SaveSettings();
        }
    }

    /// <summary>
    ///     Favorite Toggle UI Show/Hide
    /// </summary>
    public bool CanSetAsFavorite
    {
        // Files with the offline suffix are excluded from favouriting, which hides the toggle for
        // them.
        get => !IsOfflineFile;
    }

    /// <summary>
    ///     Command deleting the trainer file from disk
    /// </summary>
    public RelayCommand DeleteOfflineTrainerFromDiskCommand
    {
        // Every read of this property builds a new command bound to DeleteFromDisk.
        get => new(DeleteFromDisk, null);
    }

    private async void DeleteFromDisk(object parameter)
    {
        // Waiting for the scan lock keeps the watcher from rescanning and re-adding the entry
        // while the delete is in progress.
        await TrainerWatcher.scanLock.WaitAsync();

        // The entry is removed from the groups before the delete and is put back if the file is
        // locked or an exception is thrown.
        SessionState.GetGroups().Remove(this);
        try
        {
            // Delete the trainer file unless it is locked
            if (SessionState.IsFileLocked(FilePath))
            {
                SessionState.GetGroups().Add(this);
                ErrorReporter.ShowError(ResourceStringTable.GetString(104996176), string.Empty);
                // This path returns early, so it must release the lock itself.
                TrainerWatcher.scanLock.Release();
                return;
            }

            File.Delete(FilePath);
        }
        catch (Exception ex)
        {
            // The entry is restored so the list matches the disk again when the delete fails.
            SessionState.GetGroups().Add(this);

            ErrorReporter.ShowError(ex.Message, string.Empty);
            SessionState.LogInfo($"{ResourceStringTable.GetString(104995974)}{FilePath}{ResourceStringTable.GetString(105051881)}{ex}");
        }

        TrainerWatcher.scanLock.Release();
    }
}
