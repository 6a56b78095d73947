/*
 * The trainer page's cheat-filter slot. The cheats themselves show in the view mode's list beside it
 * (TrainerPage2.ahqp); the code gives this control no content of its own.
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
