/*
 * The main window's view model: the selected page and the page history.
 */
using System.Collections.Generic;

namespace App
{
    /// <summary>The pages of the main window; Dashboard is home.</summary>
    public enum AppPage
    {
        Dashboard,
        Trainers,
        Requests
    }

    public sealed partial class ShellViewModel : ViewModelBase
    {
        private readonly Stack<object> history = new Stack<object>();
        private AppPage selectedPage;
        private object currentView;

        /// <summary>The link to the mobile companion app.</summary>
        public MobileVM2 MobileVM2 { get; } = new MobileVM2();

        public AppPage SelectedPage
        {
            get => selectedPage;
            set
            {
                selectedPage = value;
                OnPropertyChanged();
                Navigate(CreatePage(value));
            }
        }

        /// <summary>The view over the dashboard; null shows the dashboard.</summary>
        public object CurrentView
        {
            get => currentView;
            private set
            {
                currentView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>Shows the settings page.</summary>
        public RelayCommand ShowSettingsDialogCommand => new RelayCommand(_ => Navigate(new SettingsView()), null);

        /// <summary>Shows the AppPage given, as SelectedPage does.</summary>
        public RelayCommand ShowPageCommand => new RelayCommand(page => SelectedPage = (AppPage)page, null);

        public RelayCommand NavigateBackCommand => new RelayCommand(_ => CurrentView = history.Pop(), _ => history.Count > 0);

        /// <summary>Shows view over the dashboard; the view shown before it is kept for going back.</summary>
        public void Navigate(object view)
        {
            history.Push(currentView);
            CurrentView = view;
        }

        /// <summary>Downloads the key for playing offline; when none comes, the user is told so.</summary>
        public async void DownloadOfflineKey()
        {
            if (!await LicenseServer.DownloadOfflineKeyAsync())
            {
                await ConverterLoaders.TryGetValueAsync("The offline key could not be downloaded.", DialogChoice.Ok, null);
            }
        }

        private static object CreatePage(AppPage page)
        {
            return page switch
            {
                AppPage.Trainers => new TrainersPage(),
                AppPage.Requests => new BrowserPage(),
                _ => null,
            };
        }
    }
}
