/*
 * Shows a ConfirmDialog in a modal window titled with its caption over the active window and turns
 * the button that closed it into a MessageBoxResult (MessageWindow.ShowWithOptions forwards here).
 * Closing the window without a button gives None.
 */
using System.Windows;

namespace App
{
    public static class ErrorWindow
    {
        public static MessageBoxResult ShowOptions(ConfirmDialog options)
        {
            MessageBoxResult result = MessageBoxResult.None;

            Application.Current.Dispatcher.Invoke(() =>
            {
                Window owner = ActiveViewLocator.ActiveWindow is { IsLoaded: true } active ? active : null;
                var window = new AppWindowBase
                {
                    Content = options,
                    Title = options.Caption,
                    Owner = owner,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ResizeMode = ResizeMode.NoResize,
                    ShowInTaskbar = false,
                    Topmost = owner == null,
                    WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
                };

                options.Result = default;
                options.CloseAction = window.Close;
                options.IsShown = true;
                window.ShowDialog();
                options.IsShown = false;
                window.Content = null;

                result = options.Result switch
                {
                    DialogChoice.Ok => MessageBoxResult.OK,
                    DialogChoice.Yes => MessageBoxResult.Yes,
                    DialogChoice.No => MessageBoxResult.No,
                    DialogChoice.Cancel => MessageBoxResult.Cancel,
                    _ => MessageBoxResult.None
                };
            });

            return result;
        }
    }
}
