/*
 * Keeps the session's trainer list in step with trainer files on disk. StartScanAsync takes
 * scanLock and reads the local folder and each configured standalone folder on a thread-pool
 * thread. From that pass it collects entries to drop and new OfflineTrainer entries, and it
 * attaches a FileSystemWatcher to each standalone folder that exists. It applies both lists to
 * SessionState's groups only after the background work ends. FileSystemChange handles the watcher
 * events: it takes the same lock and adds, replaces or removes single entries on the WPF
 * dispatcher, so a scan and a change event do not edit the list at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using App;

internal static class TrainerWatcher
{
    /// <summary>
    /// Holds a reference to every watcher that a scan creates, for as long as the class lives.
    /// </summary>
    private static readonly List<FileSystemWatcher> Watchers = new();
    /// <summary>
    /// Has one permit, so only one scan or change handler works on the trainer list at a time.
    /// </summary>
    internal static readonly SemaphoreSlim scanLock = new SemaphoreSlim(1, 1);
    public static async void StartScanAsync()
    {
        // These lists are filled on the pool thread but applied only after Task.Run finishes, so
        // the shared groups list is not edited from that thread.
        List<OfflineTrainer> staleEntries = new List<OfflineTrainer>();
        List<OfflineTrainer> freshEntries = new List<OfflineTrainer>();

        await scanLock.WaitAsync();
        await Task.Run(() =>
        {
            DirectoryInfo dirLocal = new System.IO.DirectoryInfo(SessionState.TertiaryEntry.GetPath());
            if (dirLocal.Exists)
            {
                var zipmods = dirLocal.GetFiles(ResourceStringTable.GetString(105043295), new EnumerationOptions()
                {
                    IgnoreInaccessible = true
                });
                foreach (var file in zipmods)
                {
                    if (file.FullName.EndsWith(ResourceStringTable.GetString(105019128)))
                    {
                        var newMod = new OfflineTrainer(file);
                        // An entry already listed for the same path is queued for removal and the
                        // newly read one is queued for adding, so a rescan replaces entries
                        // instead of duplicating them.
                        var psimod = SessionState.GetGroups().FirstOrDefault(x => x.FilePath == file.FullName);
                        if (psimod != null)
                            staleEntries.Add(psimod);

                        freshEntries.Add(newMod); 
                    }
                }
            }

            foreach (var sam in UserSettings.AppSettings.StandaloneTrainerDirectories)
            {
                SessionState.LogInfo(ResourceStringTable.GetString(105016806) + sam);

                var dir = new DirectoryInfo(sam);
                if (dir.Exists)
                {
                    var allMods = dir.GetFiles(ResourceStringTable.GetString(105016593), new EnumerationOptions()
                    {
                        IgnoreInaccessible = true,
                        RecurseSubdirectories = true
                    });

                    foreach (var file in allMods)
                    {
                        // The running executable is never listed as a trainer, even when it lies
                        // inside a configured folder.
                        if (file.FullName == SessionState.ExecutablePath)
                            continue;

                        // The old entry is queued for removal even if the new one is filtered out
                        // below, so a file that no longer qualifies drops out of the list.
                        var unused = SessionState.GetGroups().FirstOrDefault(x => x.FilePath == file.FullName);
                        if (unused != null)
                            staleEntries.Add(unused);

                        // If the file is gone by now, the old entry is still removed and nothing
                        // is added in its place.
                        if (File.Exists(file.FullName))
                        {
                            var newMod = new OfflineTrainer(file);

                            // Files whose HasNoMarker is true are listed only when
                            // IncludeThirdParty is on.
                            if (UserSettings.AppSettings.IncludeThirdParty || !newMod.HasNoMarker)
                            {
                                freshEntries.Add(newMod);
                            }
                        }
                    }

                    // Add new file system watcher for directory
                    var watcher = new FileSystemWatcher()
                    {
                        Path = dir.FullName,
                        Filter = ResourceStringTable.GetString(105016593),
                        EnableRaisingEvents = true,
                        IncludeSubdirectories = true
                    };

                    // The watcher uses the scan's own filter and covers subdirectories, so it
                    // reports the same files the scan just read. Each event type goes to
                    // FileSystemChange.
                    watcher.Created += (object sender, FileSystemEventArgs e) => FileSystemChange(sender, e);
                    watcher.Deleted += (object sender, FileSystemEventArgs e) => FileSystemChange(sender, e);
                    watcher.Changed += (object sender, FileSystemEventArgs e) => FileSystemChange(sender, e);
                    Watchers.Add(watcher);
                }
            }

            return true;
        });

        // Removals run before additions, so a path that was found again ends up with only its new
        // entry.
        foreach(var mod in staleEntries)
            SessionState.GetGroups().Remove(mod);

        foreach (var mod in freshEntries)
            SessionState.GetGroups().Add(mod);

        // The lock is released only after the list edits, so a change event waiting on it sees the
        // finished scan.
        scanLock.Release();
        SessionState.LogInfo(ResourceStringTable.GetString(105016605));
    }

    /// <summary>
    /// The handler sleeps 3 seconds first, blocking the thread that raised the event, so a file
    /// still being written has time to settle before it is read.
    /// </summary>
    private static async void FileSystemChange(object sender, FileSystemEventArgs e)
    {
        Thread.Sleep(3000);
        await scanLock.WaitAsync();
        try
        {
            // The edits run on the WPF dispatcher at ApplicationIdle priority, and awaiting the
            // operation keeps scanLock held until the edit has finished.
            await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.ChangeType == WatcherChangeTypes.Created)
                {
                    // Skip files that no longer exist
                    if (!File.Exists(e.FullPath))
                        return;

                    try
                    {
                        var newMod = new OfflineTrainer(new FileInfo(e.FullPath));

                        if (UserSettings.AppSettings.IncludeThirdParty || !newMod.HasNoMarker)
                        {
                            // Replace an entry with the same trainer id
                            var oldMod = SessionState.GetGroups().FirstOrDefault(x => x.trainerId == newMod.trainerId);
                            if (oldMod != null)
                                SessionState.GetGroups().Remove(oldMod);

                            SessionState.GetGroups().Add(newMod);
                        }
                    }
                    catch (FileNotFoundException) { }
                }
                else if (e.ChangeType == WatcherChangeTypes.Deleted)
                {
                    var oldMod = SessionState.GetGroups().FirstOrDefault(x => x.FilePath == e.FullPath);
                    if (oldMod != null)
                    {
                        SessionState.GetGroups().Remove(oldMod);
                        return;
                    }
                }
                else if (e.ChangeType == WatcherChangeTypes.Changed)
                {
                    // The entry is rebuilt from disk and matched by path. If the file no longer
                    // passes the filter, the old entry is left as it was.
                    var mod = new OfflineTrainer(new FileInfo(e.FullPath));

                    if (UserSettings.AppSettings.IncludeThirdParty || !mod.HasNoMarker)
                    {
                        var oldMod = SessionState.GetGroups().FirstOrDefault(x => x.FilePath == e.FullPath);
                        if (oldMod != null)
                            SessionState.GetGroups().Remove(oldMod);

                        SessionState.GetGroups().Add(mod);
                    }
                }
            }), DispatcherPriority.ApplicationIdle);
        }
        finally
        {
            scanLock.Release();
        }
    }
}
