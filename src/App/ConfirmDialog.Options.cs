/*
 * ConfirmDialog as the options of a message box (MessageWindow.ShowWithOptions): the caption and
 * the message. SetButtons sets the buttons the dialog itself shows and binds them.
 */
using System.Windows;

namespace App
{
    public sealed partial class ConfirmDialog
    {
        private string caption = string.Empty;
        private string message = string.Empty;

        public string Caption => caption;

        public string Message
        {
            get => message;
            set
            {
                message = value;
                messageLabel.Text = value;
            }
        }

        public void SetButtons(MessageBoxButton value)
        {
            choices = value switch
            {
                MessageBoxButton.OKCancel => DialogChoice.Ok | DialogChoice.Cancel,
                MessageBoxButton.YesNo => DialogChoice.Yes | DialogChoice.No,
                MessageBoxButton.YesNoCancel => DialogChoice.Yes | DialogChoice.No | DialogChoice.Cancel,
                _ => DialogChoice.Ok,
            };
            // After the choices: the buttons' visibility bindings read them when the context is set.
            DataContext = this;
        }

        public void SetCaption(string value)
        {
            caption = value;
        }
    }
}
