/*
 * Tells the user about errors, warnings and successes (also called MessageService in parts of the
 * program). Each call shows on the UI thread without waiting for it: errors in a MessageWindow,
 * questions in the system message box, information and successes as a toast (ToastWindow2) that closes by itself; the
 * token names the panel a notification belongs to, and every panel shows the same way here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using App;

public static class ErrorReporter
{
    public static void ShowError(string message, string token) => Post(message, "Error", MessageBoxImage.Error);

    public static void ShowWarning(string message, string token) => Post(message, "Warning", MessageBoxImage.Warning);

    public static void ShowInfo(string message, string token) => Toast(message);

    public static void ShowSuccess(string message, string token) => Toast(message);

    public static void ShowNotification(string message, string token) => Toast(message);

    public static void Notify(string message, string token) => ShowSuccess(message, token);

    public static void Report(string message, string token) => ShowNotification(message, token);

    public static void Create(string message, string token) => ShowError(message, token);

    public static void AddMessage(string message, string token) => ShowError(message, token);

    public static void LogError(string message, string token) => ShowError(message, token);

    /// <summary>An error whose title is given; the body may be empty.</summary>
    public static void Show(string title, string message) => Post(message, title, MessageBoxImage.Error);

    public static void ShowMessageBox(string message, string caption) => Post(message, caption, MessageBoxImage.None);

    /// <summary>Asks a yes/no question and hands the answer (true for Yes) to onAnswer.</summary>
    public static void ShowPrompt(string message, Func<bool, bool> onAnswer, string token)
    {
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            // MessageWindow finds its answer buttons by hidden part names, so a question goes
            // through the system message box, which always offers Yes and No.
            var answer = MessageBox.Show(message, "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            onAnswer(answer == MessageBoxResult.Yes);
        }));
    }

    private static void Post(string message, string caption, MessageBoxImage image)
    {
        Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageWindow.ShowWithButtons(message, caption, MessageBoxButton.OK, image, MessageBoxResult.OK)));
    }

    private static void Toast(string message)
    {
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            var content = new Border
            {
                Background = SystemColors.InfoBrush,
                BorderBrush = SystemColors.ActiveBorderBrush,
                BorderThickness = new Thickness(1),
                Padding = new Thickness(12),
                MaxWidth = 360,
                Child = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Foreground = SystemColors.InfoTextBrush }
            };
            ToastWindow2.ShowToast(content, ToastAnimation.Fade, false);
        }));
    }
}
