/*
 * The main view model's trainer-file part: showing a trainer file in its folder, and downloading a
 * trainer's offline file from the trainer server.
 */
using System.Diagnostics;
using System.IO;

namespace App
{
    public sealed partial class ShellViewModel
    {
        /// <summary>Shows the trainer file selected in its folder.</summary>
        public void OpenTrainerFolder(string path)
        {
            Process.Start(new ProcessStartInfo("explorer.exe", "/select,\"" + path + "\"") { UseShellExecute = true });
        }

        /// <summary>
        /// Downloads a trainer's offline file into folder, or into the trainers folder when folder
        /// is null; a failed download is reported.
        /// </summary>
        public async void LogDiagnostic(string title, int trainerId, int titleId, string folder)
        {
            byte[] file = await TrainerServer.DownloadOfflineTrainerAsync(trainerId);
            if (file == null)
            {
                ErrorReporter.ShowError("The offline trainer for " + title + " could not be downloaded.", string.Empty);
                return;
            }
            // Named as OfflineTrainer reads offline files: the trainer id before the first underscore,
            // and the offline suffix; the title is kept in the offline index under that id.
            string directory = folder ?? SessionState.TertiaryEntry.GetPath();
            Directory.CreateDirectory(directory);
            await File.WriteAllBytesAsync(Path.Combine(directory, trainerId + "_" + titleId + ResourceStringTable.GetString(105019128)), file);
            UserSettings.AppSettings.OfflineTrainersIndex[trainerId.ToString()] = title;
            UserSettings.SaveSettings();
        }
    }
}
