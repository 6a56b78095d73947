/*
 * The program's start: starts the usage clock, shows the main window with its view model, and
 * records the usage time at exit.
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
            UsageStatistics.Instance.Start2 = DateTime.UtcNow;
            // Loads the saved achievement progress; the achievement handlers wait for it.
            ProgressTracker.SyncProgressAsync();
            MainWindow = new MainWindow { DataContext = new ShellViewModel() };
            MainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            UsageStatistics.RecordUsage();
            // Ends the achievement handlers still waiting for the progress sync.
            ProgressTracker.Cancellation.Cancel();
            base.OnExit(e);
        }
    }
}
