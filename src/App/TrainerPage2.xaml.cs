/*
 * Code-behind that ties the page's click handlers to its view model and to GameLauncher
 * navigation. The main constructor gives the view model this page as its overlay host, loads the
 * entry at the given index, and sets it as DataContext before InitializeComponent, so bindings see
 * it as the tree is built. Handlers that cast DataContext rely on that setup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DuckGame;
using DuckGame.ALT.OpFileLib;

#pragma warning disable CS0612, CS0618

namespace App
{
    public sealed partial class TrainerPage2 : Page
    {
        public TrainerPage2(TrainerViewModel viewModel, int page)
        {
            viewModel.OverlayHost = this;
            viewModel.LoadTrainerAt(page);
            DataContext = viewModel;
            InitializeComponent();
            // The game's latest Steam build beside the trainer's date, for a game with a Steam id.
            if (viewModel.pendingCount > 0)
            {
                var steamInfo = new SteamInfoViewModel { CloseAction = () => SteamInfoPanel.Visibility = Visibility.Collapsed };
                ApplySteamInfo(steamInfo);
                SteamInfoPanel.DataContext = steamInfo;
                SteamInfoPanel.Visibility = Visibility.Visible;
                steamInfo.FetchSteamInfoAsync();
            }
            RestoreSort();
        }

        /// <summary>The sort starts from the one chosen last, and the user's choice is kept.</summary>
        private void RestoreSort()
        {
            RadioButton[] sorts = { SortNameRadio, SortDateRadio, SortRatingRadio, SortLevelRadio };
            int index = UserSettings.AppSettings.TrainerPageSortBySelectedIndex;
            if (index >= 0 && index < sorts.Length) sorts[index].IsChecked = true;
            foreach (RadioButton sort in sorts)
            {
                sort.Checked += (_, _) => UserSettings.AppSettings.TrainerPageSortBySelectedIndex = System.Array.IndexOf(sorts, sort);
            }
        }

        public TrainerPage2()
        {
            InitializeComponent();
        }

        private void ApplySteamInfo(SteamInfoViewModel steamInfo)
        {
            var viewModel = (TrainerViewModel)DataContext;
            steamInfo.appId = viewModel.pendingCount;

            string? trainerInfo = null;
            if (viewModel.options is { } record && record.AddedDate is { } addTime)
                trainerInfo = addTime.ToString();

            // When options or its AddedDate is null, the text falls back to a string-table entry.
            steamInfo.TrainerInfo = trainerInfo ?? ResourceStringTable.GetString(105001999);
        }

        private async void Launch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var choice = await GameLauncher.PickOpFile();
            // Stops when no choice came back, or when ReadOpFileFailed returns true for it.
            if (choice == null || GameLauncher.ReadOpFileFailed(choice.Value)) return;

            GameLauncher.SetOpFileModified(false);

            // Repeats UpgradeOpFile while the version is dai or ajb, leaving early once it returns false.
            while (OpFile.Instance.VersionNumber is Xra.dai.dai or Xra.dai.ajb)
            {
                if (!await GameLauncher.UpgradeOpFile())
                    break;
            }

            // The version picks the page type, and any other version passes null to Navigate.
            GameLauncher.Navigate(OpFile.Instance.VersionNumber switch
            {
                Xra.dai.suv => new iqq((Xra.dai.suv)OpFile.Instance, choice.Value.Path),
                Xra.dai.Zkw => new rpp((Xra.dai.Zkw)OpFile.Instance, choice.Value.Path),
                Xra.dai.beo => new baz((Xra.dai.beo)OpFile.Instance, choice.Value.Path),
                _ => null,
            }, string.Empty);
        }

        private void OpenEditor_Click(object sender, RoutedEventArgs e)
        {
            GameLauncher.Navigate<EditorPage>(string.Empty);
        }

        private void OpenPricing_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Cancel on the panel goes back to the page shown before it.
            GameLauncher.Navigate(new PricingPanel(false) { CloseAction = () => ActiveViewLocator.GetViewDataContext()?.NavigateBackCommand.Execute(null) }, string.Empty);
        }

        private void Editor_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            ((TrainerViewModel)DataContext).SelectedTrainerPage = TrainerPage.Editor;
        }
    }
}
