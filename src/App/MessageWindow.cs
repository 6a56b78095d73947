/*
 * Shows a modal message dialog and reports which button closed it. Each static Show method runs on
 * the application dispatcher, builds the window through CreateWindow (which validates the enum
 * arguments and stores the default result), calls ConfigureButtons and ConfigureImage, then blocks
 * in ShowDialog and returns the result field. Four routed command bindings map OK, Cancel, Yes and
 * No to handlers that record the choice and close, and each command is enabled only while its
 * allowed flag is set. The template supplies the panel that receives the button instances and the
 * close button, while key handling blocks Alt+F4 and copies a text rendering to the clipboard on
 * Ctrl+C.
 */
using System;
using System.ComponentModel;
using System.Media;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace App
{
    [TemplatePart(Name = "PART_Panel", Type = typeof(Panel))]
    [TemplatePart(Name = "PART_ButtonClose", Type = typeof(Button))]
    public sealed partial class MessageWindow : AppWindowBase
    {
        /// <summary>
        /// Found in the template by OnApplyTemplate; it stays null if the template lacks it, and
        /// every use checks for that.
        /// </summary>
        private Button closeButton;
        private Panel buttonPanel;
        /// <summary>
        /// Value the Show methods return. CreateWindow always replaces this initializer with the
        /// caller's default, so ending the dialog without a command, for example through the close
        /// button, returns that default, while a command handler overwrites it just before closing.
        /// </summary>
        private MessageBoxResult result = MessageBoxResult.Cancel;
        /// <summary>
        /// Button instances that OnApplyTemplate places into the template panel; any left null is
        /// simply not added.
        /// </summary>
        private Button okButton;
        private Button cancelButton;
        private Button yesButton;
        private Button noButton;
        /// <summary>
        /// These flags gate the matching commands through the CanExecute handlers, decide which
        /// labels go into the Ctrl+C text, and, for Yes without Cancel, trigger the close lock in
        /// OnSourceInitialized.
        /// </summary>
        private bool okAllowed;
        private bool cancelAllowed;
        private bool yesAllowed;
        private bool noAllowed;
        /// <summary>
        /// Window that held the foreground just before this dialog activated; OnClosed hands the
        /// foreground back to it.
        /// </summary>
        private IntPtr previousWindow = IntPtr.Zero;

        /// <summary>
        /// Private, so instances come only from CreateWindow, which sets owner, title and default
        /// result. Each binding pairs a command with an Executed handler that records a result and
        /// a CanExecute handler read from one allowed flag.
        /// </summary>
        private MessageWindow()
        {
            base.CommandBindings.Add(new CommandBinding(
                ShellCommands.ShellCommand14,
                new ExecutedRoutedEventHandler(OnOkExecuted),
                new CanExecuteRoutedEventHandler(OnOkCanExecute)));

            base.CommandBindings.Add(new CommandBinding(
                ShellCommands.ShellCommand13,
                new ExecutedRoutedEventHandler(OnCancelExecuted),
                new CanExecuteRoutedEventHandler(OnCancelCanExecute)));

            base.CommandBindings.Add(new CommandBinding(
                ShellCommands.GetShellCommand15(),
                new ExecutedRoutedEventHandler(OnYesExecuted),
                new CanExecuteRoutedEventHandler(OnYesCanExecute)));

            base.CommandBindings.Add(new CommandBinding(
                ShellCommands.GetShellCommand16(),
                new ExecutedRoutedEventHandler(OnNoExecuted),
                new CanExecuteRoutedEventHandler(OnNoCanExecute)));
        }

        /// <summary>
        /// The registered names come from StringTable; Message and the image properties default to
        /// null, and ShowImage to DefaultValues.DefaultBox.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(
            ResourceStringTable
                .GetString(105005233), typeof(string), typeof(MessageWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
           ResourceStringTable
               .GetString(104996164), typeof(Geometry), typeof(MessageWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty ImageBrushProperty = DependencyProperty.Register(
           ResourceStringTable
               .GetString(105084929), typeof(Brush), typeof(MessageWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowImageProperty = DependencyProperty.Register(
           ResourceStringTable
               .GetString(105084950), typeof(bool), typeof(MessageWindow), new PropertyMetadata(
           DefaultValues.DefaultBox));

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public Geometry Image
        {
            get => (Geometry)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public Brush ImageBrush
        {
            get => (Brush)GetValue(ImageBrushProperty);
            set => SetValue(ImageBrushProperty, value);
        }

        public bool ShowImage
        {
            get => (bool)GetValue(ShowImageProperty);
            set => SetValue(ShowImageProperty, value);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // When Yes is offered without Cancel there is no neutral answer, so closing is greyed
            // out in the system menu and the template close button is disabled. YesNoCancel, which
            // includes Cancel, keeps both.
            if (yesAllowed == true &&
                cancelAllowed == false)
            {
                IntPtr systemMenu = NativeMethods.GetSystemMenu(
                    WindowDpiHelper.GetWindowHandle(this), false);

                if (systemMenu != IntPtr.Zero)
                {
                    NativeMethods.EnableMenuItem(systemMenu, 0xF060, 1);
                }

                // Non-null only if OnApplyTemplate has already run and found the close button.
                if (closeButton != null)
                {
                    closeButton.IsEnabled = false;
                }
            }

            base.OnSourceInitialized(e);
            // Captured before Activate, so it still names the window that was in front rather than
            // this dialog.
            previousWindow = NativeMethods.GetForegroundWindow();
            base.Activate();
        }

        protected override void OnClosed(EventArgs e)
        {
            NativeMethods.SetForegroundWindow(previousWindow);
            base.OnClosed(e);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Buttons go in as OK, Yes, No, Cancel, the same order the Ctrl+C text lists them; if
            // the panel is missing, none of them is shown.
            buttonPanel = GetTemplateChild(ResourceStringTable.GetString(105073902)) as Panel;

            if (buttonPanel != null)
            {
                if (okButton != null)
                {
                    buttonPanel.Children.Add(okButton);
                }

                if (yesButton != null)
                {
                    buttonPanel.Children.Add(yesButton);
                }

                if (noButton != null)
                {
                    buttonPanel.Children.Add(noButton);
                }

                if (cancelButton != null)
                {
                    buttonPanel.Children.Add(cancelButton);
                }
            }

            closeButton = GetTemplateChild(ResourceStringTable.GetString(105071238)) as Button;

            if (closeButton != null)
            {
                // The close button ends the dialog without touching result, so the caller receives
                // the default result.
                closeButton.Click += new RoutedEventHandler(OnCloseButtonClick);
            }
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with the real key in SystemKey; marking it handled
            // keeps the window from closing that way, so the shortcut cannot bypass the close
            // lock.
            if (e.Key == Key.System &&
                e.SystemKey == Key.F4)
            {
                e.Handled = true;
                return;
            }

            // Modifiers must equal Control exactly, so Ctrl+Shift+C does not copy. The event is
            // not marked handled, so the key keeps routing.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control &&
                e.Key == Key.C)
            {
                // With title T and message M the text is a 27-dash line, T, a dash line, M, a dash
                // line, then one StringTable label and suffix per offered button on a single line,
                // a newline and a closing dash line.
                StringBuilder builder = new StringBuilder();
                string separator = new string('-', 27);
                builder.Append(separator);
                builder.Append(Environment.NewLine);
                builder.Append(Title);
                builder.Append(Environment.NewLine);
                builder.Append(separator);
                builder.Append(Environment.NewLine);
                builder.Append(Message);
                builder.Append(Environment.NewLine);
                builder.Append(separator);
                builder.Append(Environment.NewLine);

                if (okAllowed == true)
                {
                    builder.Append(ResourceStringTable.GetString(105101145));
                    builder.Append(ResourceStringTable.GetString(105113646));
                }

                if (yesAllowed == true)
                {
                    builder.Append(ResourceStringTable.GetString(105096774));
                    builder.Append(ResourceStringTable.GetString(105113646));
                }

                if (noAllowed == true)
                {
                    builder.Append(ResourceStringTable.GetString(105101102));
                    builder.Append(ResourceStringTable.GetString(105113646));
                }

                if (cancelAllowed == true)
                {
                    builder.Append(ResourceStringTable.GetString(105090017));
                    builder.Append(ResourceStringTable.GetString(105113646));
                }

                builder.Append(Environment.NewLine);
                builder.Append(separator);
                builder.Append(Environment.NewLine);

                // Setting the clipboard can throw when another process holds it open; any
                // exception is swallowed, so a failed copy leaves the dialog unchanged.
                try
                {
                    Clipboard.SetDataObject(builder.ToString());
                }

                catch
                {
                }
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the body synchronously on the UI thread, so these methods can be
        /// called from any thread, and ShowDialog blocks until the window closes, so result is
        /// final when read after Invoke returns. This one shows OK with the Warning image.
        /// </summary>
        public static MessageBoxResult ShowPlainMessage(string message, string title)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(null, message, title, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                ConfigureButtons(window, MessageBoxButton.OK, MessageBoxResult.OK);
                ConfigureImage(window, MessageBoxImage.Warning);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        /// <summary>
        /// OK only, with the Information image; every Show method plays the Asterisk sound whatever
        /// image it shows.
        /// </summary>
        public static MessageBoxResult ShowInformation(string message, string title)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(null, message, title, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                ConfigureButtons(window, MessageBoxButton.OK, MessageBoxResult.OK);
                ConfigureImage(window, MessageBoxImage.Information);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        public static MessageBoxResult ShowWarning(string message, string title)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(null, message, title, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                ConfigureButtons(window, MessageBoxButton.OK, MessageBoxResult.OK);
                ConfigureImage(window, MessageBoxImage.Warning);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        /// <summary>
        /// OK only, with the Error image and OK as the default.
        /// </summary>
        public static MessageBoxResult ShowError(string message, string title)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(null, message, title, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                ConfigureButtons(window, MessageBoxButton.OK, MessageBoxResult.OK);
                ConfigureImage(window, MessageBoxImage.Error);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        /// <summary>
        /// Yes and No with the Question image and No as the default. For this layout
        /// OnSourceInitialized locks closing, so the answer normally comes from one of the two
        /// commands.
        /// </summary>
        public static MessageBoxResult ShowSilentMessage(string message, string title)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(null, message, title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                ConfigureButtons(window, MessageBoxButton.YesNo, MessageBoxResult.No);
                ConfigureImage(window, MessageBoxImage.Question);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        /// <summary>
        /// OK and Cancel with the Question image; closing through the close button returns the
        /// Cancel default.
        /// </summary>
        public static MessageBoxResult ShowQuestion(string message, string title)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(null, message, title, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                ConfigureButtons(window, MessageBoxButton.OKCancel, MessageBoxResult.Cancel);
                ConfigureImage(window, MessageBoxImage.Question);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        /// <summary>
        /// Hands off entirely to ErrorWindow.ShowOptions, so none of this class's window setup
        /// applies.
        /// </summary>
        public static MessageBoxResult ShowWithOptions(ConfirmDialog options)
            => ErrorWindow.ShowOptions(options);

        /// <summary>
        /// Passes a null owner, so CreateWindow falls back to the main window.
        /// </summary>
        public static MessageBoxResult ShowWithButtons(string message, string title, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
            => ShowOwned(null, message, title, button, image, defaultResult);

        /// <summary>
        /// If an enum argument is invalid, CreateWindow throws inside the dispatcher call and
        /// Dispatcher.Invoke rethrows it here, so no window is shown and no result is returned.
        /// </summary>
        public static MessageBoxResult ShowOwned(Window owner, string message, string title, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            MessageWindow window = null;

            Application.Current.Dispatcher.Invoke(() =>
            {
                window = CreateWindow(owner, message, title, button, image, defaultResult);
                ConfigureButtons(window, button, defaultResult);
                ConfigureImage(window, image);
                SystemSounds.Asterisk.Play();
                window.ShowDialog();
            });

            return window.result;
        }

        private static MessageWindow CreateWindow(Window owner, string message, string title, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            // An enum variable holds any integer that is cast to it, such as (MessageBoxButton)7,
            // so each argument is checked against the named values before any window is built.
            if (IsValidButton(button) == false)
            {
                throw new InvalidEnumArgumentException(ResourceStringTable.GetString(105084966), (int)button, typeof(MessageBoxButton));
            }

            if (IsValidImage(image) == false)
            {
                throw new InvalidEnumArgumentException(ResourceStringTable.GetString(105084979), (int)image, typeof(MessageBoxImage));
            }

            if (IsValidResult(defaultResult) == false)
            {
                throw new InvalidEnumArgumentException(ResourceStringTable.GetString(105084990), (int)defaultResult, typeof(MessageBoxResult));
            }

            // With no owner and no main window, the dialog centers on the screen and is made
            // topmost so it does not fall behind other windows; with an owner it centers on that
            // owner.
            Window ownerWindow = owner ?? WindowDpiHelper.GetMainWindow();

            MessageWindow window = new MessageWindow()
            {
                Message = message,
                Owner = ownerWindow,
                WindowStartupLocation = ownerWindow == null
                    ? WindowStartupLocation.CenterScreen
                    : WindowStartupLocation.CenterOwner
            };

            window.ShowTitle = true;
            // A null title becomes empty.
            window.Title = title ?? string.Empty;
            window.Topmost = ownerWindow == null;
            // Seeds the value returned when no command fires. None is accepted and is then what
            // the caller sees, and the default is not checked against the buttons offered, so Yes
            // with an OK-only layout passes.
            window.result = defaultResult;

            return window;
        }

        /// <summary>
        /// The switch lists all four WPF layouts, so only out-of-range integers fail.
        /// </summary>
        private static bool IsValidButton(MessageBoxButton button)
        {
            switch (button)
            {
                case MessageBoxButton.OK:
                case MessageBoxButton.OKCancel:
                case MessageBoxButton.YesNo:
                case MessageBoxButton.YesNoCancel:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// MessageBoxImage aliases such as Hand, Stop, Exclamation and Asterisk share values with
        /// the listed members, so they pass as well.
        /// </summary>
        private static bool IsValidImage(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.None:
                case MessageBoxImage.Error:
                case MessageBoxImage.Warning:
                case MessageBoxImage.Information:
                case MessageBoxImage.Question:
                    return true;

                default:
                    return false;
            }
        }
        /// <summary>
        /// None is valid here, so a caller can ask for None as the answer when the dialog ends
        /// without a command.
        /// </summary>
        private static bool IsValidResult(MessageBoxResult defaultResult)
        {
            switch (defaultResult)
            {
                case MessageBoxResult.None:
                case MessageBoxResult.OK:
                case MessageBoxResult.Cancel:
                case MessageBoxResult.Yes:
                case MessageBoxResult.No:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Records OK before Close, so the Show method reads it once ShowDialog returns.
        /// </summary>
        private void OnOkExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            result = MessageBoxResult.OK;
            Close();
        }

        /// <summary>
        /// When OK is not offered, the command, and any control bound to it, is disabled, so the
        /// handler above cannot run.
        /// </summary>
        private void OnOkCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = okAllowed;
        }

        /// <summary>
        /// Records Cancel explicitly rather than relying on the default, which may differ.
        /// </summary>
        private void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            result = MessageBoxResult.Cancel;
            Close();
        }

        private void OnCancelCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = cancelAllowed;
        }

        /// <summary>
        /// Sets Yes and then closes. Because of this order, the Show method that reads result after
        /// ShowDialog sees the choice.
        /// </summary>
        private void OnYesExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            result = MessageBoxResult.Yes;
            Close();
        }

        private void OnYesCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = yesAllowed;
        }

        /// <summary>
        /// Sets No and then closes, in the same order as the other handlers.
        /// </summary>
        private void OnNoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            result = MessageBoxResult.No;
            Close();
        }

        private void OnNoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = noAllowed;
        }
    }
}
