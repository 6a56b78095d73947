/*
 * The Trainers page of the main window (AppPage.Trainers): the catalogue's title lists, bound to the
 * main view model, the trainer files that TrainerWatcher keeps in SessionState, and the installed
 * games that PollingCache holds, listed each time the page shows.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public sealed partial class TrainersPage : UserControl
    {
        public TrainersPage()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            TrainerFiles.ItemsSource = SessionState.GetGroups();
            lock (PollingCache.syncRoot)
            {
                InstalledGames.ItemsSource = PollingCache.KnownGames.ToList();
            }
        }
    }
}
