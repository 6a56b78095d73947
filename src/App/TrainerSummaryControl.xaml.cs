/*
 * The trainer page's summary pane: cover, favourite and state flags, and the activate button.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class TrainerSummaryControl : UserControl
    {
        public TrainerSummaryControl()
        {
            InitializeComponent();
        }
    }
}
