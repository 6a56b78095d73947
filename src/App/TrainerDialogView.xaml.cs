/*
 * The page that lists a game's trainers for the chosen store edition (GameTrainerViewModel
 * navigates to it).
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class TrainerDialogView : Page
    {
        public TrainerDialogView(TrainerDialogViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
