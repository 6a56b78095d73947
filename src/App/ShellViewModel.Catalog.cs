/*
 * The catalogue's part of the main view model: the message of the day, the search window and the
 * catalogue views of all, tracked, recently used
 * and purchased titles (over SessionState.AllGamesList).
 */
using System.ComponentModel;
using System.Linq;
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

        public ICollectionView RecentCollectionView => recentCollectionView ??= CreateView(title => UserSettings.AppSettings.RecentGames.Any(game => game.GameId == title.Titleid));

        public ICollectionView PurchasedCollectionView => purchasedCollectionView ??= CreateView(title => title.IsBought == true);

        /// <summary>The open "submit a game" window; the window clears it when it unloads.</summary>
        public App.Controls.GameSearchWindow GameSearchWindow { get; set; }

        public RelayCommand ShowGameSearchWindowCommand => new RelayCommand(_ =>
        {
            GameSearchWindow ??= new App.Controls.GameSearchWindow();
            GameSearchWindow.Show();
            GameSearchWindow.Activate();
        }, null);

        private static ICollectionView CreateView(System.Predicate<GameTitle> filter)
        {
            var view = new ListCollectionView(SessionState.AllGamesList);
            view.Filter = item => filter((GameTitle)item);
            return view;
        }
    }
}
