/*
 * The state of the running program that every area shares: where it runs from, whether it runs
 * portable (IsBusy: its data then lives beside the executable), the message handed over on the
 * command line, the session log and a restart; the placeholder images and the folder of downloaded
 * trainers; the catalogue of game titles and the dashboard's data. Also called AppPaths in parts
 * of the program.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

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

        private static readonly ObservableCollection<OfflineTrainer> groups = new ObservableCollection<OfflineTrainer>();

        /// <summary>The trainer files found on disk, kept in step by TrainerWatcher.</summary>
        public static ObservableCollection<OfflineTrainer> GetGroups() => groups;

        /// <summary>The user's data folder that holds the session log when not portable; tests point it at a temporary one.</summary>
        internal static string logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Aurora");

        /// <summary>The session log file: in the program's folder when portable, else in the user's data folder.</summary>
        public static string LogPath => Path.Combine(IsBusy ? AppDirectory : logFolder, "session.log");

        /// <summary>The line breaks that split multi-line settings text into lines.</summary>
        public static readonly string[] LineSeparators = { "\r\n", "\r", "\n" };

        /// <summary>
        /// The marker that precedes a trainer file's metadata block. The marker the trainer builder
        /// writes is not in the repository; this placeholder matches no real trainer file, so such
        /// files take the no-marker path.
        /// </summary>
        public static byte[] StubName => "TRAINER-STUB-MARKER"u8.ToArray();

        /// <summary>The folder of downloaded trainers: "Trainers" in the program's data folder.</summary>
        public static readonly DataFolder TertiaryEntry = new DataFolder("Trainers");

        /// <summary>The program's data folder: beside the executable when portable, else in the user's data folder.</summary>
        public static string DataDirectory => IsBusy ? Path.Combine(AppDirectory, "Aurora") : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Aurora");

        private static BitmapSource enabledIcon;
        private static BitmapSource disabledIcon;

        /// <summary>Shown in place of a cover until the cover has loaded: a light grey square.</summary>
        public static BitmapSource EnabledIcon => enabledIcon ??= CreatePlaceholder(Colors.LightGray);

        /// <summary>Shown in place of an avatar while none is set: a grey square.</summary>
        public static BitmapSource DisabledIcon => disabledIcon ??= CreatePlaceholder(Colors.Gray);

        private static BitmapSource CreatePlaceholder(Color color)
        {
            var pixels = new byte[16 * 16 * 4];
            for (int i = 0; i < pixels.Length; i += 4)
            {
                pixels[i] = color.B;
                pixels[i + 1] = color.G;
                pixels[i + 2] = color.R;
                pixels[i + 3] = color.A;
            }
            var image = BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, pixels, 16 * 4);
            image.Freeze();
            return image;
        }

        /// <summary>The catalogue's game titles; RefreshGamesAsync fills it from the server.</summary>
        public static ObservableCollection<GameTitle> AllGamesList { get; } = new ObservableCollection<GameTitle>();

        /// <summary>
        /// Replaces AllGamesList with the server's title list. When the server gives no list the
        /// titles held so far stay; reportFailure then tells the user.
        /// </summary>
        public static async Task RefreshGamesAsync(bool reportFailure)
        {
            TitleListResponse response = await CatalogServer.GetTitlesAsync();
            if (response?.Titles == null)
            {
                LogError("The game list could not be loaded.");
                if (reportFailure)
                    ErrorReporter.ShowError("The game list could not be loaded.", string.Empty);
                return;
            }
            AllGamesList.Clear();
            foreach (GameTitle title in response.Titles)
                AllGamesList.Add(title);
        }

        /// <summary>
        /// The dashboard's data from the server, with whether its latest trainers come oldest
        /// first; null when the server gives nothing.
        /// </summary>
        public static async Task<(DashboardData, bool)?> FetchTrainerAsync()
        {
            DashboardData data = await CatalogServer.GetDashboardAsync();
            if (data == null)
            {
                LogError("The dashboard could not be loaded.");
                return null;
            }
            return (data, CatalogServer.LatestTrainersOldestFirst);
        }

        /// <summary>True when another program holds the file open so that it cannot be opened alone.</summary>
        public static bool IsFileLocked(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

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

    /// <summary>A folder in the program's data folder.</summary>
    public sealed class DataFolder
    {
        private readonly string name;

        public DataFolder(string name)
        {
            this.name = name;
        }

        public string GetPath()
        {
            return Path.Combine(SessionState.DataDirectory, name);
        }
    }
}
