/*
 * Shows a given text in a window owned by the main window, closed by its button.
 */
namespace App {
    public sealed partial class MessageDialog : AppWindowBase {
        public MessageDialog(string message) {
            // This cast throws unless MainWindow is a Window.
            this.Owner = (System.Windows.Window)ActiveViewLocator.MainWindow;
            this.InitializeComponent();
            this.messageTextBox.Text = message;
        }
        
        private void OnCloseClick(object sender, System.Windows.RoutedEventArgs e) {
            this.Close();
        }
    }
}
