/*
 * The trainer page's cheat pane: the visible cheats with their switches and hotkeys.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class TrainerFilterControl : UserControl
    {
        public TrainerFilterControl()
        {
            InitializeComponent();
        }
    }
}
