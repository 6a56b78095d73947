/*
 * The dialog that submits a savegame for a game; its data context is a SavegameSubmissionViewModel.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class SavegameSubmissionView : UserControl
    {
        public SavegameSubmissionView()
        {
            InitializeComponent();
        }
    }
}
