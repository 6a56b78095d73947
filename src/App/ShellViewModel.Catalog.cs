/*
 * The catalogue's part of the main view model: the message of the day, the search window, the
 * catalogue views of all, tracked, recently used
 * and purchased titles (over SessionState.AllGamesList), opening a title through its store-edition
 * choice and recording the titles whose trainers were opened.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

namespace App
{
    public sealed partial class ShellViewModel
    {
        private AioMessage currentMessage;
        private ICollectionView allCollectionView;
        private ICollectionView trackedCollectionView;
        private ICollectionView recentCollectionView;
        private ICollectionView purchasedCollectionView;

        /// <summary>The first message of the day the dashboard fetched.</summary>
        public AioMessage CurrentMessage
        {
            get => currentMessage;
            set
            {
                currentMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>Marks the message of the day read, so it shows no more.</summary>
        public RelayCommand DismissMessageCommand => new RelayCommand(_ =>
        {
            UserSettings.AppSettings.LastReadMessage = CurrentMessage?.Id;
            UserSettings.AppSettings.HasUnreadMessage = false;
        }, null);

        public ICollectionView AllCollectionView => allCollectionView ??= CreateView(_ => true);

        public ICollectionView TrackedCollectionView => trackedCollectionView ??= CreateView(title => title.IsTrackedBindable);

        public ICollectionView RecentCollectionView
        {
            get
            {
                if (recentCollectionView == null)
                {
                    recentCollectionView = CreateView(title => UserSettings.AppSettings.RecentGames.Any(game => game.GameId == title.Titleid));
                    // Opening a trainer or "remove from recent" changes the list the filter reads.
                    UserSettings.AppSettings.RecentGames.CollectionChanged += (_, _) => recentCollectionView.Refresh();
                }
                return recentCollectionView;
            }
        }

        public ICollectionView PurchasedCollectionView => purchasedCollectionView ??= CreateView(title => title.IsBought == true);

        /// <summary>The open "submit a game" window; the window clears it when it unloads.</summary>
        public App.Controls.GameSearchWindow GameSearchWindow { get; set; }

        public RelayCommand ShowGameSearchWindowCommand => new RelayCommand(_ =>
        {
            GameSearchWindow ??= new App.Controls.GameSearchWindow();
            GameSearchWindow.Show();
            GameSearchWindow.Activate();
        }, null);

        /// <summary>
        /// Opens a game title through its screens: its trainers and board posts from the trainer
        /// server, then the store-edition choice (AboutWindow), which leads on to the title's
        /// trainer list. When no trainer comes back, that is reported.
        /// </summary>
        public async Task OpenGameAsync(int titleId)
        {
            List<GameInfo> trainers = await TrainerServer.GetTrainersAsync(titleId);
            if (trainers.Count == 0)
            {
                Logger.LogWarning("No trainer found for title " + titleId);
                ErrorReporter.ShowError("No trainer found for title " + titleId, string.Empty);
                return;
            }
            List<ForumTopic> posts = await TrainerServer.GetLatestBoardPostsAsync(titleId);
            GameTitle game = GameTitle.Find(titleId, trainers[0].Title);
            Navigate(new AboutWindow(new GameTrainerViewModel(new TrainerListResponse { TrainerResponses = trainers }, posts, game)));
        }

        /// <summary>Records a title whose trainer opened: once in the recent games, and now as its favourites' last access.</summary>
        private void RecordOpened(int titleId)
        {
            if (!UserSettings.AppSettings.RecentGames.Any(game => game.GameId == titleId))
            {
                UserSettings.AppSettings.RecentGames.Insert(0, new GameProfile { GameId = titleId });
            }
            foreach (TrainerEntry favorite in UserSettings.AppSettings.FavoriteTrainers.Where(entry => entry.GameID == titleId && !entry.IsOffline))
            {
                favorite.LastAccessed = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
        }

        private static ICollectionView CreateView(System.Predicate<GameTitle> filter)
        {
            var view = new ListCollectionView(SessionState.AllGamesList);
            view.Filter = item => filter((GameTitle)item);
            return view;
        }
    }
}
