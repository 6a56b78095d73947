/*
 * The program's start: loads the user's settings, starts the usage clock, shows the login, then the main window with its view model, starts the process watcher, and
 * records the usage time and saves the settings at exit.
 */
using System;
using System.Windows;

namespace App
{
    public partial class AppMain : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            UserSettings.LoadSettings();
            UsageStatistics.Instance.Start2 = DateTime.UtcNow;
            FileAssociation.RegisterFileAssociation();
            // Lists the trainer files on disk and keeps the list in step with them.
            TrainerWatcher.StartScanAsync();
            MainWindow = new MainWindow { DataContext = new ShellViewModel() };
            // The login comes before the main window is shown; the program ends when it is not accepted.
            if (new LoginWindow().ShowDialog() != true)
            {
                Shutdown();
                return;
            }
            MainWindow.Show();
            // Scans the installed games while the setting is on.
            PollingCache.StartPolling();
            // Loads the saved achievement progress once the login is accepted; the achievement
            // handlers wait for it.
            ProgressTracker.SyncProgressAsync();
            // Offers the trainer of a game a launcher starts, while the setting is on.
            if (UserSettings.AppSettings.UseProcessWatcher)
            {
                ProcessMonitor2.Start2();
            }
            // Lights the current game's hotkeys on the keyboard while the setting is on.
            if (UserSettings.AppSettings.KeyboardRGB && TrainerHotkeys.TryInitialize())
            {
                TrainerHotkeys.StartPolling();
            }
            CommandLineRunner.RunCommandAsync(string.Join(" ", e.Args));
        }

        protected override void OnExit(ExitEventArgs e)
        {
            UsageStatistics.RecordUsage();
            ProcessMonitor2.Stop();
            UserSettings.SaveSettings();
            // Ends the achievement handlers still waiting for the progress sync.
            ProgressTracker.Cancellation.Cancel();
            base.OnExit(e);
        }
    }
}
