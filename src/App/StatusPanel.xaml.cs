/*
 * Empty user control whose content comes only from its markup.
 */
namespace App {
    public sealed partial class StatusPanel : System.Windows.Controls.UserControl {
        public StatusPanel() {
            this.InitializeComponent();
        }
    }
}
