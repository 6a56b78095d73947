/*
 * Explains savegame protection; UserSettings.ShowSavegameProtectionInfo shows it as a dialog.
 */
using System.Windows.Controls;

namespace App
{
    public partial class SavegameProtectionInfoWindow : UserControl
    {
        public SavegameProtectionInfoWindow()
        {
            InitializeComponent();
        }
    }
}
