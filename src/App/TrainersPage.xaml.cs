/*
 * The Trainers page of the main window (AppPage.Trainers): the catalogue's title lists, bound to the
 * main view model, and the installed games that PollingCache holds, listed each time the page shows.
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
            lock (PollingCache.syncRoot)
            {
                InstalledGames.ItemsSource = PollingCache.KnownGames.ToList();
            }
        }
    }
}
