/*
 * Builds the dashboard's bindable data once, at construction: it waits for the main window's
 * dashboard and loading elements, shows the loading indicator, then either marks itself offline or
 * fetches one result from SessionState and copies its parts into observable collections and plain
 * properties. Because the scalar properties have private setters that raise nothing, each
 * assignment is followed by an explicit OnPropertyChanged call. The loading indicator is hidden
 * again on every path, offline included. The commands hand work to the main view's data context,
 * switch its page, or open a web address through the shell.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Text;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.IO;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Net.NetworkInformation;

namespace App
{
    /// <summary>
    /// Collections are created once and only filled, so bindings to them stay valid for the view
    /// model's lifetime.
    /// </summary>
    public sealed class DashboardViewModel : ViewModelBase
    {
        public DashboardViewModel()
        {
            // Five placeholder entries give the latest-updated list a fixed size; each fetched
            // game later pushes one out, so the list always holds five items.
            LatestUpdatedGames.Add(new GameInfo());
            LatestUpdatedGames.Add(new GameInfo());
            LatestUpdatedGames.Add(new GameInfo());
            LatestUpdatedGames.Add(new GameInfo());
            LatestUpdatedGames.Add(new GameInfo());
            // Started without awaiting, so the constructor returns at once and the loading
            // continues asynchronously.
            LoadDashboard();
        }

        readonly ObservableCollection<GameSummary> topFiveGames = new ObservableCollection<GameSummary>();

        public ObservableCollection<GameSummary> TopFiveGames
        {
            get { return topFiveGames; }
        }

        readonly ObservableCollection<GameTitle> topDownloads = new ObservableCollection<GameTitle>();

        public ObservableCollection<GameTitle> TopDownloads
        {
            get { return topDownloads; }
        }

        readonly ObservableCollection<AchievementEntry> mostRecentAchievements = new ObservableCollection<AchievementEntry>();

        public ObservableCollection<AchievementEntry> MostRecentAchievements
        {
            get { return mostRecentAchievements; }
        }

        readonly ObservableCollection<GameInfo> latestUpdatedGames = new ObservableCollection<GameInfo>();

        public ObservableCollection<GameInfo> LatestUpdatedGames
        {
            get { return latestUpdatedGames; }
        }

        /// <summary>
        /// This and the percentage and offline properties below have private setters that raise no
        /// notification; code that assigns them must call OnPropertyChanged itself.
        /// </summary>
        GameImage _coverImage;

        public GameImage CoverImage
        {
            get { return _coverImage; }
            private set { _coverImage = value; }
        }

        double _requestedTrainersPercentage;

        public double RequestedTrainersPercentage
        {
            get { return _requestedTrainersPercentage; }
            private set { _requestedTrainersPercentage = value; }
        }

        double _boostedTrainersPercentage;

        public double BoostedTrainersPercentage
        {
            get { return _boostedTrainersPercentage; }
            private set { _boostedTrainersPercentage = value; }
        }

        double _fundedRequestsPercentage;

        public double FundedRequestsPercentage
        {
            get { return _fundedRequestsPercentage; }
            private set { _fundedRequestsPercentage = value; }
        }

        bool _isOffline;

        public bool IsOffline
        {
            get { return _isOffline; }
            private set { _isOffline = value; }
        }

        /// <summary>
        /// Shared by both offline paths: no connection at all, and a fetch that returns nothing or
        /// an empty top-downloads list.
        /// </summary>
        void SetOffline()
        {
            IsOffline = true;
            OnPropertyChanged(ResourceStringTable.GetString(105020143));
        }

        async void LoadDashboard()
        {
            // Polls every 100 ms until both window elements exist, since the view model can be
            // built before the window has created them.
            while (ActiveViewLocator.CurrentWindow?.DashboardContent == null || ActiveViewLocator.CurrentWindow?.LoadingIndicator == null)
            {
                await Task.Delay(100);
            }
            // Content is hidden and the indicator shown here; both are swapped back after loading,
            // whatever branch was taken.
            ActiveViewLocator.CurrentWindow.DashboardContent.Visibility = Visibility.Collapsed;
            ActiveViewLocator.CurrentWindow.LoadingIndicator.Visibility = Visibility.Visible;
            if (LicenseManager.Connectivity.NoInternetConnection())
            {
                SetOffline();
            }
            else
            {
                // Not awaited, so the games refresh runs alongside the trainer fetch below.
                RefreshGames();
                var result = await SessionState.FetchTrainerAsync();
                // A null result or empty top downloads is treated the same as having no
                // connection.
                if (result == null || result.Value.Item1.TopDownloads == null || result.Value.Item1.TopDownloads.Count == 0)
                {
                    SetOffline();
                }
                else
                {
                    // The percentages are used only when exactly one entry is present; zero or
                    // several entries leave all three at their previous values.
                    if (result?.Item1.Percentages != null && result.Value.Item1.Percentages.Count == 1)
                    {
                        RequestedTrainersPercentage = result.Value.Item1.Percentages[0].TrainerRequestsPercentage;
                        BoostedTrainersPercentage = result.Value.Item1.Percentages[0].BoostedTrainerPercentage;
                        FundedRequestsPercentage = result.Value.Item1.Percentages[0].FundedRequestsPercentage;
                        OnPropertyChanged(ResourceStringTable.GetString(105020202));
                        OnPropertyChanged(ResourceStringTable.GetString(105020232));
                        OnPropertyChanged(ResourceStringTable.GetString(105020264));
                    }

                    if (result?.Item1.MostPopularGames != null)
                    {
                        if (result.Value.Item1.FreeTitles?.Count > 0)
                        {
                            // At most three free titles are taken and flagged free; for example
                            // five free titles give freeCount 3.
                            int freeCount = result.Value.Item1.FreeTitles.Count > 3 ? 3 : result.Value.Item1.FreeTitles.Count;
                            for (int i = 0; i < freeCount; i++)
                            {
                                result.Value.Item1.FreeTitles[i].MarkAsFree(true);
                                TopFiveGames.Add(result.Value.Item1.FreeTitles[i]);
                            }
                        }

                        // Fills the list up to three with popular games: one free title gives
                        // remaining 2, three or more free titles give remaining 0.
                        int remaining = TopFiveGames.Count < 3 ? 3 - TopFiveGames.Count : 0;
                        for (int i = 0; i < remaining && i < result.Value.Item1.MostPopularGames.Count; i++)
                        {
                            TopFiveGames.Add(result.Value.Item1.MostPopularGames[i]);
                        }
                    }

                    if (result?.Item1.LatestTrainers != null)
                    {
                        // Each game is inserted at index 0 below, which flips the order, so when
                        // the second tuple item is true the list is flipped first; for [A,B,C] the
                        // result then starts A,B,C instead of C,B,A.
                        if (result.Value.Item2)
                        {
                            result.Value.Item1.LatestTrainers.Reverse();
                        }
                        foreach (GameInfo game in result.Value.Item1.LatestTrainers)
                        {
                            LatestUpdatedGames.Insert(0, game);
                            // Dropping the last entry after each insert keeps the list at exactly
                            // five items.
                            LatestUpdatedGames.RemoveAt(LatestUpdatedGames.Count - 1);
                        }
                    }

                    if (result?.Item1.TopDownloads != null)
                    {
                        for (int i = 0; i < result.Value.Item1.TopDownloads.Count; i++)
                        {
                            var title = result.Value.Item1.TopDownloads[i];
                            // Position is the 1-based rank: the first title gets 1.
                            title.Position = i + 1;
                            TopDownloads.Add(title);
                        }
                    }

                    if (result?.Item1.CoverImage != null && result.Value.Item1.CoverImage.Count > 0)
                    {
                        // On one fixed calendar day the fetched cover is replaced by an image read
                        // from an embedded application resource.
                        if (DateTime.Now.Month == 4 && DateTime.Now.Day == 1)
                        {
                            byte[] imageBytes;
                            // The resource stream is copied into a MemoryStream only to obtain a
                            // byte array for ImageBytes.
                            using (Stream resourceStream = System.Windows.Application.GetResourceStream(new Uri(ResourceStringTable.GetString(105020043), UriKind.Relative)).Stream)
                            {
                                imageBytes = null;
                                using (MemoryStream buffer = new MemoryStream())
                                {
                                    resourceStream.CopyTo(buffer);
                                    imageBytes = buffer.ToArray();
                                }
                            }

                            // TitleId 444444 is the same value OpenRecentTrainerListCommand checks
                            // for, so clicking this cover shows a dialog instead of searching.
                            CoverImage = new GameImage()
                            {
                                TitleName = ResourceStringTable.GetString(105020068),
                                TitleId = 444444,
                                ImageBytes = imageBytes
                            };
                        } else
                        {
                            CoverImage = result.Value.Item1.CoverImage[0];
                        }
                        // Raised only when a cover list with at least one item arrived; otherwise
                        // CoverImage stays null.
                        OnPropertyChanged(ResourceStringTable.GetString(105020093));
                    }

                    if (result?.Item1.AioMessage?.Count > 0)
                    {
                        // Only the first message is shown; it counts as unread when its Id differs
                        // from the stored LastReadMessage, and this method never updates that
                        // stored value.
                        ActiveViewLocator.GetViewDataContext().CurrentMessage = result.Value.Item1.AioMessage[0];
                        if (result.Value.Item1.AioMessage[0].Id != UserSettings.AppSettings.LastReadMessage)
                        {
                            UserSettings.AppSettings.HasUnreadMessage = true;
                            ErrorReporter.ShowNotification(ResourceStringTable.GetString(105020114), string.Empty);
                        }
                    }

                    if (result?.Item1.MostRecentAchievements?.Count > 0)
                    {
                        for (int i = 0; i < result.Value.Item1.MostRecentAchievements.Count; i++)
                        {
                            MostRecentAchievements.Add(result.Value.Item1.MostRecentAchievements[i]);
                        }
                    }
                }
            }

            // Reached on every path, so the indicator never stays up once loading ends.
            ActiveViewLocator.CurrentWindow.LoadingIndicator.Visibility = Visibility.Collapsed;
            ActiveViewLocator.CurrentWindow.DashboardContent.Visibility = Visibility.Visible;

            await Task.Delay(500);

            // The new-user flag is cleared half a second after the content is shown.
            if (UserSettings.AppSettings.IsNewUser)
            {
                UserSettings.AppSettings.IsNewUser = false;
            }
        }

        /// <summary>
        /// Passes false to RefreshGamesAsync; no caller waits for it to finish.
        /// </summary>
        async void RefreshGames()
        {
            await SessionState.RefreshGamesAsync(false);
        }

        /// <summary>
        /// A new command instance is built on every read of the property.
        /// </summary>
        public RelayCommand2<int> OpenRecentTrainerListCommand
        {
            get { return new RelayCommand2<int>(delegate (int OpenRecentTrainerListId)
                {
                    // 444444 matches the TitleId given to the replacement cover, which opens a
                    // dialog instead of a trainer search.
                    if (OpenRecentTrainerListId == 444444)
                    {
                        ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(105020361), DialogChoice.Ok, null);
                        return;
                    }

                    // Any other id is forwarded to the main view's search-by-id command.
                    ActiveViewLocator.GetViewDataContext().SearchForTrainerByIdCommand.Execute(OpenRecentTrainerListId);
                }, null);
            }
        }

        public RelayCommand2<string> OpenLatestTrainerUpdatesCommand
        {
            get
            {
                // The string parameter is ignored; the command only switches the main view to the
                // trainers page.
                return new RelayCommand2<string>((LatestTrainerUpdatesUrl) => ActiveViewLocator.GetViewDataContext().SelectedPage = AppPage.Trainers, null);
            }
        }

        public RelayCommand ViewAllTrainerUpdatesCommand
        {
            get
            {
                return new RelayCommand(delegate (object ViewAllTrainerUpdatesParam)
                {
                    try
                    {
                        // UseShellExecute lets the system open the address with its default
                        // handler.
                        Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(105020380))
                        {
                            UseShellExecute = true
                        });
                    }
                    catch (Exception ex)
                    {
                        // Any failure to start the process is shown with its message and empty
                        // details rather than thrown.
                        string message = ex.Message, details = string.Empty;
                        ErrorReporter.ShowError(message, details);
                    }
                }, null);
            }
        }

        public RelayCommand VisitMajorGeekCommand
        {
            get
            {
                return new RelayCommand(delegate (object VisitMajorGeekParam)
                {
                    try
                    {
                        // Same pattern as the command above, with a different address from the
                        // string table.
                        Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(105020411))
                        {
                            UseShellExecute = true
                        });
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message, details = string.Empty;
                        ErrorReporter.ShowError(message, details);
                    }
                }, null);
            }
        }
    }
}
