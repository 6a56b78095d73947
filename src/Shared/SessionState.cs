/*
 * The state of the running program that every area shares: where it runs from, whether it runs
 * portable (IsBusy: its data then lives beside the executable), the message handed over on the
 * command line, the session log and a restart. Also called AppPaths in parts of the program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace App
{
    public static class SessionState
    {
        private static readonly object logLock = new object();

        /// <summary>The folder the executable runs from.</summary>
        public static string AppDirectory => AppContext.BaseDirectory;

        public static string ExecutablePath => Environment.ProcessPath;

        /// <summary>True when the program runs portable: a "portable" file beside the executable.</summary>
        public static bool IsBusy => File.Exists(Path.Combine(AppDirectory, "portable"));

        /// <summary>Text handed over on the command line, shown or sent on later.</summary>
        public static string Message { get; set; }

        /// <summary>The session log file: in the program's folder when portable, else in the user's data folder.</summary>
        public static string LogPath => Path.Combine(IsBusy ? AppDirectory : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Aurora"), "session.log");

        /// <summary>Raised on the UI thread when a warning asks for the debug page.</summary>
        public static event Action DebugPageRequested;

        public static void LogInfo(string message) => WriteLog("INFO", message);

        public static void LogError(string message) => WriteLog("ERROR", message);

        private static void WriteLog(string level, string message)
        {
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {message}";
            Trace.WriteLine(line);
            try
            {
                lock (logLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                    File.AppendAllText(LogPath, line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        public static void SelectDebugPage()
        {
            DebugPageRequested?.Invoke();
        }

        /// <summary>Starts a new instance of the program and ends this one.</summary>
        public static void Restart(bool shutdown)
        {
            Process.Start(new ProcessStartInfo(ExecutablePath) { UseShellExecute = true });
            if (shutdown)
                Application.Current.Shutdown();
        }
    }
}
