/*
 * Builds string-to-value delegates for any type T from the converter that TypeDescriptor supplies
 * for it. CreateConverter returns a function that parses text with the invariant culture.
 * CreateValidator returns a function that gives an empty string for valid text and a resource
 * message otherwise. Each delegate is bound to its own holder object, which carries the converter.
 * TryGetValueAsync shows a message in a ConfirmDialog and completes with the button pressed;
 * TryGetGuidValueAsync does so only until the user has let it go on once (UserSettings.IgnoredMessages).
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

public static class ConverterLoaders
{
    /// <summary>
    /// Shows message in a ConfirmDialog with the given buttons, over owner (a window or an element
    /// in one; null means the main window), and completes with the button pressed. A dialog closed
    /// without one completes with Cancel when it offered Cancel, else with null.
    /// </summary>
    public static Task<DialogChoice?> TryGetValueAsync(string message, DialogChoice buttons, object owner)
    {
        return Application.Current.Dispatcher.Invoke(() => ShowAsync(new App.ConfirmDialog(message, buttons), owner));
    }

    /// <summary>
    /// The "don't show again" form of TryGetValueAsync: a message whose id is in the user's
    /// IgnoredMessages is not shown and completes with null at once (callers go on). Answering Ok or
    /// Yes puts the id there and saves the settings; No, Cancel or closing it shows it again next time.
    /// </summary>
    public static async Task<DialogChoice?> TryGetGuidValueAsync(Guid? id, string message, DialogChoice buttons, object owner)
    {
        if (id.HasValue && App.UserSettings.AppSettings.IgnoredMessages.Contains(id.Value))
        {
            return null;
        }
        DialogChoice? choice = await TryGetValueAsync(message, buttons, owner);
        if (id.HasValue && (choice == DialogChoice.Ok || choice == DialogChoice.Yes))
        {
            App.UserSettings.AppSettings.IgnoredMessages.Add(id.Value);
            App.UserSettings.SaveSettings();
        }
        return choice;
    }

    private static Task<DialogChoice?> ShowAsync(App.ConfirmDialog dialog, object owner)
    {
        var completion = new TaskCompletionSource<DialogChoice?>();
        var ownerWindow = owner as Window ?? (owner is DependencyObject element ? Window.GetWindow(element) : null) ?? Application.Current.MainWindow;
        var window = new Window
        {
            Content = dialog,
            SizeToContent = SizeToContent.WidthAndHeight,
            ResizeMode = ResizeMode.NoResize,
            ShowInTaskbar = false,
            WindowStartupLocation = ownerWindow != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
        };
        if (ownerWindow != null && ownerWindow.IsLoaded)
            window.Owner = ownerWindow;
        bool answered = false;
        dialog.CloseAction = () =>
        {
            answered = true;
            window.Close();
        };
        window.Closed += (_, _) => completion.TrySetResult(answered ? dialog.Result : dialog.IsCancel ? DialogChoice.Cancel : null);
        window.Show();
        return completion.Task;
    }

    private static Func<string, T> CreateConverter<T>()
    {
        InvariantConverter<T> converter = new InvariantConverter<T>();
        converter.typeConverter = TypeDescriptor.GetConverter(typeof(T));
        return new Func<string, T>(converter.Convert);
    }

    private static Func<string, string> CreateValidator<T>()
    {
        StringValidator<T> validator = new StringValidator<T>();
        validator.typeConverter = TypeDescriptor.GetConverter(typeof(T));
        return new Func<string, string>(validator.Validate);
    }

    private sealed class FuncHolder<T>
    {
        public Func<string, T> Converter;

        /// <summary>
        /// Returns the typed result as object, so a typed converter can serve where an untyped one
        /// is expected.
        /// </summary>
        internal object Invoke(string text)
        {
            return Converter(text);
        }
    }

    private sealed class StringValidator<T>
    {
        public TypeConverter typeConverter;

        internal string Validate(string text)
        {
            if (typeConverter.IsValid(text))
            {
                return string.Empty;
            }
            return ResourceStringTable.GetString(105034268);
        }
    }

    private sealed class InvariantConverter<T>
    {
        public TypeConverter typeConverter;

        internal T Convert(string text)
        {
            // Parsing is culture-independent, so "1.5" reads the same under any user locale;
            // conversion failures reach the caller as exceptions.
            return (T)typeConverter.ConvertFromInvariantString(text);
        }
    }
}
