/*
 * Backs a request form that holds the chosen game, the store choice, a description, instructions
 * and an attached savegame path, and re-checks them after each edit. Changing the game resets the
 * store choice and re-raises every store flag, because those flags are read from the game.
 * Submitting zips a copy of an existing savegame into a fresh temp folder. It then passes the
 * title id, description, instructions and zip path to an awaited call that yields a bool, reports
 * success or failure, and tries to remove the temp files. IndexToTextConverter is a one-way
 * binding helper that maps an integer to an entry of a semicolon-separated list.
 */
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Text.RegularExpressions;

namespace App
{
    /// <summary>
    /// Validation is exposed through the GetValidationError and HasError overrides; setters that
    /// feed validation call UpdateErrors after raising their change notification.
    /// </summary>
    public sealed class SavegameSubmissionViewModel : ViewModelBase
    {
        private GameTitle selectedGame;
        private bool isSubmitting, hasUnderstood;
        /// <summary>
        /// -1 is both the starting value and the value restored whenever the selected game changes.
        /// </summary>
        private int distributionChoice = -1;
        private string description = string.Empty, savegameInstructions = string.Empty, savegameFile = string.Empty;

        public SavegameSubmissionViewModel() { }

        /// <summary>
        /// Static and built once, so every instance checks descriptions against the same pattern
        /// loaded from the resource table.
        /// </summary>
        private static readonly Regex descriptionRegex = new Regex(ResourceStringTable.GetString(105017278));

        public GameTitle SelectedGame { get => selectedGame; set {
                // Reference comparison, so re-selecting the same object does nothing, while an
                // equal but distinct object still resets the store choice.
                if (ReferenceEquals(value, selectedGame)) return;
                selectedGame = value;
                // Reset before the notifications so bound views never show a store choice left
                // over from the previous game.
                DistributionChoice = -1;
                OnPropertyChanged(ResourceStringTable.GetString(105017312));
                RaiseDistributionChanged();
                UpdateErrors();
            }
        }

        /// <summary>
        /// Every Has... store flag below is computed from SelectedGame and has no setter, so these
        /// notifications are the only way bindings learn that the flags changed.
        /// </summary>
        private void RaiseDistributionChanged()
        {
            OnPropertyChanged(ResourceStringTable.GetString(105017335));
            OnPropertyChanged(ResourceStringTable.GetString(105017094));
            OnPropertyChanged(ResourceStringTable.GetString(105017104));
            OnPropertyChanged(ResourceStringTable.GetString(105017117));
            OnPropertyChanged(ResourceStringTable.GetString(105017132));
            OnPropertyChanged(ResourceStringTable.GetString(105017155));
            OnPropertyChanged(ResourceStringTable.GetString(105017169));
            OnPropertyChanged(ResourceStringTable.GetString(105017191));
            OnPropertyChanged(ResourceStringTable.GetString(105017205));
            OnPropertyChanged(ResourceStringTable.GetString(105016961));
            OnPropertyChanged(ResourceStringTable.GetString(105016977));
        }

        /// <summary>
        /// With no game selected, the null-conditional yields null, and null == true is false, so
        /// all flags read false.
        /// </summary>
        public bool HasSteam => SelectedGame?.DistSteam == true;
        /// <summary>
        /// A null compared with &gt; 0 is also false, so a missing game gives false here too.
        /// </summary>
        public bool HasEpic => SelectedGame?.DistEpic > 0;
        public bool HasGog => SelectedGame?.DistGog == true;
        public bool HasUPlay => SelectedGame?.DistUplay == true;
        public bool HasUplayPlus => SelectedGame?.DistUplayPlus == true;
        public bool HasGamepass => SelectedGame?.DistGamepass == true;
        public bool HasRockstar => SelectedGame?.DistRockstar == true;
        public bool HasBethesda => SelectedGame?.DistBethesda == true;
        public bool HasEA => SelectedGame?.DistOrigin == true;
        public bool HasRetail => SelectedGame?.DistDigital == true;
        public bool HasWindowsStore => SelectedGame?.DistWindows == true;
        public int DistributionChoice { get => distributionChoice; set {
                if (value == distributionChoice) return;
                distributionChoice = value;
                OnPropertyChanged(ResourceStringTable.GetString(105016517));
            }
        }

        public string Description { get => description; set {
                if (value == description) return;
                description = value;
                OnPropertyChanged(ResourceStringTable.GetString(105021336));
                UpdateErrors();
            }
        }
        /// <summary>
        /// Derived from SavegameFile, which is why that setter raises two notifications.
        /// </summary>
        public bool HasSavegame => !string.IsNullOrEmpty(SavegameFile);
        public string SavegameInstructions { get => savegameInstructions; set {
                if (value == savegameInstructions) return;
                savegameInstructions = value;
                OnPropertyChanged(ResourceStringTable.GetString(105017003));
                UpdateErrors();
            }
        }
        public string SavegameFile { get => savegameFile; set {
                if (value == savegameFile) return;
                savegameFile = value;
                OnPropertyChanged(ResourceStringTable.GetString(105017030));
                OnPropertyChanged(ResourceStringTable.GetString(105017045));
                UpdateErrors();
            }
        }
        public bool IsSubmitting { get => isSubmitting; set {
                if (value == isSubmitting) return;
                isSubmitting = value;
                OnPropertyChanged(ResourceStringTable.GetString(105016330));
            }
        }
        public bool HasUnderstood { get => hasUnderstood; set {
                if (value == hasUnderstood) return;
                hasUnderstood = value;
                OnPropertyChanged(ResourceStringTable.GetString(105017067));
                UpdateErrors();
            }
        }
        /// <summary>
        /// A new command object is built on each read; it can run only while no savegame path is
        /// set.
        /// </summary>
        public RelayCommand AttachSavegameFileCommand => new RelayCommand(AttachSavegameFile, CanAttachSavegameFile);
        private void AttachSavegameFile(object parameter)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // A cancelled or closed dialog leaves the current path untouched.
            if (dialog.ShowDialog() != true) return;
            SavegameFile = dialog.FileName;
        }
        private bool CanAttachSavegameFile(object parameter) => string.IsNullOrEmpty(SavegameFile);
        /// <summary>
        /// null is passed as the can-execute argument, so this view model supplies no condition of
        /// its own for enabling submission.
        /// </summary>
        public RelayCommand SubmitRequestCommand => new RelayCommand(SubmitRequest, null);
        private async void SubmitRequest(object p)
        {
            IsSubmitting = true;

            string zipfile = string.Empty, tempFolder = string.Empty;

            // A path that is empty or no longer exists skips zipping, and zipfile stays empty for
            // the call below.
            if (System.IO.File.Exists(SavegameFile))
            {
                // zip savegame
                tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // Retries with a new random name until CreateDirectory succeeds; the loop has no
                // retry limit.
                while (true)
                {
                    try
                    {
                        Directory.CreateDirectory(tempFolder);
                        break;
                    }
                    catch (Exception)
                    {
                        tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    }
                }

                // The copy goes into its own subfolder so CreateFromDirectory packs only the
                // savegame, and the zip is written one level up in tempFolder, outside the folder
                // being zipped. For a save named "slot1.sav", the zip is named "slot1" plus the
                // resource suffix.
                string tmp = Path.Combine(tempFolder, Path.GetRandomFileName());
                Directory.CreateDirectory(tmp);
                try
                {
                    File.Copy(SavegameFile, Path.Combine(tmp, Path.GetFileName(SavegameFile)));
                    zipfile = Path.Combine(tempFolder, Path.GetFileNameWithoutExtension(SavegameFile) + ResourceStringTable.GetString(105024626));
                    ZipFile.CreateFromDirectory(tmp, zipfile);
                }
                catch (Exception ex)
                {
                    // The same text is shown and logged, then the temp folder is removed and the
                    // busy flag cleared before returning, so no request is sent.
                    ErrorReporter.ShowError(ResourceStringTable.GetString(105017223) + ex.Message, string.Empty);
                    SessionState.LogInfo(ResourceStringTable.GetString(105017223) + ex.Message);
                    try { Directory.Delete(tempFolder, true); }
                    catch { }
                    IsSubmitting = false;
                    return;
                }
            }

            // The result is cast to Task<bool> and awaited; the arguments are the title id, the
            // constant 1, the description, the instructions and the zip path, which is empty when
            // no savegame was zipped.
            if (await (Task<bool>)EmbeddedResources.Instance().Invoke(EmbeddedResources.GetResourceStream(), "'CkS^p@n3#",
                new object[] { SelectedGame.Titleid, 1, Description, SavegameInstructions, zipfile }))
            {
                ErrorReporter.ShowSuccess(ResourceStringTable.GetString(105016696), string.Empty);
                // Runs only after a successful submission.
                ShellCommands.ShellCommand12.Execute(null, null);
            }
            else ErrorReporter.ShowError(ResourceStringTable.GetString(105016646), string.Empty);

            // optimistically delete, don't care if it fails
            try
            {
                File.Delete(zipfile);
                Directory.Delete(tempFolder, true);
            }
            catch { }

            // Cleared last so the busy state covers the whole send and the cleanup.
            IsSubmitting = false;
        }
        protected override string GetValidationError(string propertyName)
        {
            // used to validate
            if (propertyName == ResourceStringTable.GetString(105021336))
            {
                // The regex is checked first, and only a matching description goes on to the
                // line-break check, so each call returns at most one message.
                if (!descriptionRegex.Match(Description).Success)
                    return ResourceStringTable.GetString(105017087);
                else if(Description.Contains('\n') || Description.Contains('\r'))
                    return ResourceStringTable.GetString(105016422);
            }

            // Each rule answers only for its own property name; any other name gives the empty
            // string.
            if (propertyName == ResourceStringTable.GetString(105017312) && SelectedGame == null)
                return ResourceStringTable.GetString(105016902);

            if (propertyName == ResourceStringTable.GetString(105017067) && !HasUnderstood)
                return ResourceStringTable.GetString(105016935);

            return string.Empty;
        }
        /// <summary>
        /// True when any of the three checked properties has a message; the store choice and the
        /// instructions are not validated here.
        /// </summary>
        public override bool HasError => !string.IsNullOrEmpty(GetValidationError(ResourceStringTable.GetString(105021336)))
            || !string.IsNullOrEmpty(GetValidationError(ResourceStringTable.GetString(105017312)))
            || !string.IsNullOrEmpty(GetValidationError(ResourceStringTable.GetString(105017067)));
    }
    public sealed class IndexToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString;
            // Accepts any value whose ToString parses as an integer, such as 2 or "2"; anything
            // else, including null, is returned unchanged.
            if (value != null && int.TryParse(value.ToString(), out int intValue))
            {
                parameterString = parameter as string;
                if (parameterString != null)
                {
                    var valuesString = parameterString.Split(';');
                    // With value 2 and parameter "Low;Mid;High" the result is "High"; with value 3
                    // the list is too short and the integer 3 is returned.
                    if (valuesString.Length > intValue) return valuesString[intValue];
                    return intValue;
                }
                // Without a string parameter, the parsed integer is returned rather than the
                // original value.
                return intValue;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way; binding back through this converter throws.
            throw new NotSupportedException();
        }
    }
}
