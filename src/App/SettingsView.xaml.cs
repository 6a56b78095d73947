/*
 * Code-behind for the settings page: it writes user choices straight into UserSettings.AppSettings
 * as controls change, offers a restart after the Mica or dark mode box flips, and sends one
 * request through the configured proxy. The search walks each tab's visual tree, paints matching
 * TextBlocks, Buttons and CheckBoxes yellow, and records each one with its old brush in the shared
 * _searchHits list. FocusOnHit always shows the first entry in that list. Repeating the same
 * search steps through the list, and clearing the box restores every brush. The _isLoaded flag
 * stops binding-time events from acting before the page is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using App;
using Microsoft.Win32;

namespace App
{
    public sealed partial class SettingsView : UserControl
    {
        /// <summary>
        /// Static, so hits and their saved brushes are shared by every SettingsView instance. Each
        /// tuple holds the highlighted element, the Background it had before, and its tab, and
        /// entries are removed only from the front.
        /// </summary>
        private readonly static List<(Visual visual, Brush oldBrush, TabItem tabItem)> _searchHits = new List<(Visual visual, Brush oldBrush, TabItem tabItem)>();
        /// <summary>
        /// Text of the last full search. StartSearch compares it with the box to tell a fresh
        /// search from a step to the next hit.
        /// </summary>
        private string CurrentSearchString = string.Empty;
        /// <summary>
        /// Set by the Loaded handler. Handlers that must ignore events raised while bindings first
        /// assign values check it.
        /// </summary>
        private bool _isLoaded;
        public SettingsView()
        {
            // Assigned before InitializeComponent so the bindings created from XAML find the view
            // model from the start.
            DataContext = new ProfileViewModel();
            InitializeComponent();
            // PasswordBox.Password is not a dependency property and cannot be bound, so the saved
            // value is copied in here. This raises PasswordChanged, which writes the same value
            // back.
            proxyPasswordBox.Password = UserSettings.AppSettings.ProxyPassword;
        }


        // Event handler methods go here 

        #region events
        private void OpenLink(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // UseShellExecute lets the OS open the URI with its default handler, whereas false
                // would try to start it as an executable.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            }
            catch (Exception exc)
            {
                // Failures such as having no registered handler are shown in a message box with an
                // empty caption instead of propagating.
                var messageText = exc.Message;
                var caption = string.Empty;
                ErrorReporter.ShowMessageBox(messageText, caption);
            }
        }

        private void SelectAvatar(object sender, SelectionChangedEventArgs e)
        {
            // A deselection with no added items leaves the stored avatar unchanged. The cast
            // expects the list to hold BitmapImage items.
            if (e.AddedItems?.Count > 0)
            {
                var bitmapImage = (BitmapImage)e.AddedItems[0]!;
                var encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                // The image is re-encoded as JPEG, so the stored bytes are JPEG whatever the
                // source format was.
                using var memoryStream = new MemoryStream();
                encoder.Save(memoryStream);
                UserSettings.AppSettings.AvatarImage = memoryStream.ToArray();
            }
        }


        private void HeaderForegroundColor_Changed(object sender, ValueEventArgs<Color> e)
        {
            // Color.ToString yields #AARRGGBB text, for example "#FFFF0000" for opaque red.
            UserSettings.AppSettings.HeaderForegroundColor = e.GetValue().ToString();
        }

        private void HeaderBackgroundColor_Changed(object sender, ValueEventArgs<Color> e)
        {
            UserSettings.AppSettings.HeaderBackgroundColor = e.GetValue().ToString();
        }

        private void HeaderForegroundColorOrange_Changed(object sender, ValueEventArgs<Color> e)
        {
            UserSettings.AppSettings.HeaderForegroundColorOrange = e.GetValue().ToString();
        }

        private void UseMicaBox_OnChecked(object sender, RoutedEventArgs e)
        {
            // When the setting is on, the OneTime binding sets IsChecked during initialisation and
            // raises Checked before Loaded. This guard stops that from rewriting the setting and
            // prompting for a restart.
            if (!_isLoaded)
                return;
            UserSettings.AppSettings.UseMicaEffect = true;
            var msg = new ConfirmDialog();
            msg.SetButtons(MessageBoxButton.YesNo);
            msg.SetCaption("Mica Effect");
            msg.Message = "To accept the presence of or lack of Mica effect, you must restart the application.";
            // The setting is already saved, so answering No only puts off the restart; the change
            // takes effect on the next start.
            if (MessageWindow.ShowWithOptions(msg) == MessageBoxResult.Yes)
                SessionState.Restart(true);
        }

        private void UseMicaBox_OnUnchecked(object sender, RoutedEventArgs e)
        {
            UserSettings.AppSettings.UseMicaEffect = false;
            var msg = new ConfirmDialog();
            msg.SetButtons(MessageBoxButton.YesNo);
            msg.SetCaption("Mica Effect");
            msg.Message = "To accept the presence of or lack of Mica effect, you must restart the application.";
            if (MessageWindow.ShowWithOptions(msg) == MessageBoxResult.Yes)
                SessionState.Restart(true);
        }

        private void Loaded_OnLoadedEvent(object sender, RoutedEventArgs e)
        {
            // From here on, the Checked and SelectionChanged handlers act on user changes.
            _isLoaded = true;
        }

        private void UseDarkModeBox_OnChecked(object sender, RoutedEventArgs e)
        {
            // Same guard as the Mica box, for the same binding-time Checked event.
            if (!_isLoaded)
                return;
            UserSettings.AppSettings.UseDarkMode = true;
            var msg = new ConfirmDialog();
            msg.SetButtons(MessageBoxButton.YesNo);
            msg.SetCaption("Mica Effect");
            msg.Message = "To accept the presence of or lack of Mica effect, you must restart the application.";
            if (MessageWindow.ShowWithOptions(msg) == MessageBoxResult.Yes)
                SessionState.Restart(true);
        }

        private void UseDarkModeBox_OnUnchecked(object sender, RoutedEventArgs e)
        {
            UserSettings.AppSettings.UseDarkMode = false;
            var msg = new ConfirmDialog();
            msg.SetButtons(MessageBoxButton.YesNo);
            msg.SetCaption("Mica Effect");
            msg.Message = "To accept the presence of or lack of Mica effect, you must restart the application.";
            if (MessageWindow.ShowWithOptions(msg) == MessageBoxResult.Yes)
                SessionState.Restart(true);
        }

        private async void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as the ListBox and ComboBox,
            // so the added item is compared with searchTab itself. The empty contentItems check
            // limits the download to when the list has not yet been filled.
            if (e.AddedItems.Count > 0 && ReferenceEquals(e.AddedItems[0], searchTab) && contentItems.Items.Count == 0)
            {
                // The body is split on Environment.NewLine, giving one name per line in the view
                // model's list.
                try
                {
                    var html = await UserSession.Client.GetStringAsync(@"https://downloads.example/patchnotes.txt");
                    ((ProfileViewModel)DataContext).AddSpecialThanksNames(new ObservableCollection<string>(html.Split(Environment.NewLine)));
                }
                catch (Exception exc)
                {
                    ErrorReporter.ShowMessageBox(exc.Message, string.Empty);
                }
            }
        }

        private void HeaderSearchBox_OnSearch(object sender, ValueEventArgs<string> e)
        {
            // The view model's command runs only when CanExecute allows it.
            if (((ProfileViewModel)DataContext).StartSearchCommand.CanExecute(null))
                ((ProfileViewModel)DataContext).StartSearchCommand.Execute(null);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ((ProfileViewModel)DataContext).DetachSearchFilter();
        }

        private void TopLevelBoolsList_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Uri constructor throws for an empty or malformed ProxyAddress, and the catch
                // below reports that message.
                var httpClientHandler = new HttpClientHandler
                {
                    Proxy = new System.Net.WebProxy
                    {
                        Address = new Uri(UserSettings.AppSettings.ProxyAddress),
                        BypassProxyOnLocal = false,
                    }
                };
                var client = new HttpClient(httpClientHandler);
                // Result blocks the UI thread until the request through the proxy finishes.
                var response = client.GetAsync("https://downloads.example/TopLevelList.txt").Result;
                // A success is reported; any other status throws, and its message carries the
                // status code.
                if (response.IsSuccessStatusCode)
                {
                    ConverterLoaders.TryGetValueAsync("The proxy works.", DialogChoice.Ok, null);
                    return;
                }
                throw new Exception($"Could not retrieve new auto bools list. Response Code: {response.StatusCode}");
            }
            catch (Exception exception)
            {
                // Only the exception message is passed on, and the returned task is not awaited.
                ConverterLoaders.TryGetValueAsync(exception.Message, DialogChoice.Ok, null);
            }
        }

        private void ProxyPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // Every change copies the whole current password into the settings.
            UserSettings.AppSettings.ProxyPassword = proxyPasswordBox.Password;
        }

        private void FieldList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores the selection the ComboBox makes while it is first populated, before Loaded.
            if (!_isLoaded)
                return;
            UserSettings.SortFavoriteTrainers();
        }

        private void HeaderTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(searchBox.Text))
            {
                // Emptying the box restores every highlight one entry at a time.
                // CurrentSearchString is kept as it is.
                while (_searchHits.Count > 0)
                    TrimSearchHits();
            }
        }

        // Event handler methods go here 
        private void StartSearch(object sender, ValueEventArgs<string> e)
        {
            // The same text with hits left means "next". With three hits, each press restores and
            // drops the front entry and focuses the new front. After the last one is dropped, the
            // message appears, and the empty list makes the next press run a fresh search.
            if (CurrentSearchString == searchBox.Text && _searchHits.Count > 0)
            {
                TrimSearchHits();
                if (_searchHits.Count > 0)
                {
                    FocusOnHit();
                }
                else
                {
                    ConverterLoaders.TryGetValueAsync("No more results found.", DialogChoice.Ok, null);
                }
            }
            else
            {
                CurrentSearchString = searchBox.Text;
                // Old highlights are restored first. Otherwise a still-yellow element could be
                // recorded again with yellow as its saved brush.
                while (_searchHits.Count > 0)
                    TrimSearchHits();
                foreach (var item in mainTabs.Items.OfType<TabItem>())
                {
                    // The Credits tab, with its own search box, is never searched.
                    if (item == searchTab)
                        continue;
                    foreach (var child in VisualTreeExtensions2.FindVisuals(((ContentControl)item).Content as Visual))
                    {
                        // The match ignores case, and an empty box text matches every TextBlock,
                        // because any string contains the empty string.
                        if (child is TextBlock tb && tb.Text.Contains(searchBox.Text, StringComparison.OrdinalIgnoreCase))
                        {
                            _searchHits.Add((tb, tb.Background, item));
                            // Any earlier CheckBox hit whose string content equals this
                            // TextBlock's text is dropped and its brush restored, so one check box
                            // label yields a single hit.
                            _searchHits.RemoveAll(tuple =>
                            {
                                var matches = tuple.visual is CheckBox cb && cb.Content is string content && content == tb.Text;
                                if (matches)
                                    ((CheckBox)tuple.visual).Background = tuple.oldBrush;
                                return matches;
                            });
                            tb.Background = Brushes.Yellow;
                            continue;
                        }

                        if (child is Button button)
                        {
                            // Only string content is searched. The continue skips the CheckBox
                            // test for every Button, matched or not.
                            if (button.Content is string text && text.Contains(searchBox.Text, StringComparison.OrdinalIgnoreCase))
                            {
                                _searchHits.Add((button, button.Background, item));
                                button.Background = Brushes.Yellow;
                            }
                            continue;
                        }

                        if (child is CheckBox checkBox)
                        {
                            // CheckBoxes whose content is not a string are never matched.
                            if (checkBox.Content is not string text || !text.Contains(searchBox.Text, StringComparison.OrdinalIgnoreCase))
                                continue;
                            _searchHits.Add((checkBox, checkBox.Background, item));
                            checkBox.Background = Brushes.Yellow;
                        }
                    }
                }

                if (_searchHits.Count > 0)
                {
                    FocusOnHit();
                }
                else
                {
                    ConverterLoaders.TryGetValueAsync("No more results found.", DialogChoice.Ok, null);
                }
            }
        }

        /// <summary>
        /// Requires at least one hit, because index 0 throws on an empty list. It restores the
        /// saved brush for whichever of the three types the front entry is, then removes it.
        /// </summary>
        private static void TrimSearchHits()
        {
            // remove colors from textblocks
            if (_searchHits[0].visual is TextBlock tb)
                tb.Background = _searchHits[0].oldBrush;
            // remove colors from buttons
            if (_searchHits[0].visual is Button button)
                button.Background = _searchHits[0].oldBrush;
            // remove colors from checkboxes
            if (_searchHits[0].visual is CheckBox cb)
                cb.Background = _searchHits[0].oldBrush;
            _searchHits.RemoveAt(0);
        }

        private void FocusOnHit()
        {
            var tuple = _searchHits[0];
            // The tab is focused and the layout updated first, so the hit's element has been
            // measured and arranged before it is focused and scrolled into view.
            tuple.tabItem.Focus();
            UpdateLayout();
            if (tuple.visual is FrameworkElement fElem)
            {
                fElem.Focus();
                UpdateLayout();
                fElem.BringIntoView();
            }

            UpdateLayout();
            // Focus goes back to the search box so further input reaches it.
            searchBox.Focus();
        }

        #endregion

    }

    public sealed class NullToVisibilityConverter2 : IValueConverter
    {
        /// <summary>
        /// Returns Visible for null and Collapsed for any other value. ConvertBack throws, so the
        /// converter supports one-way bindings only.
        /// </summary>
        public object? Convert(object? val, Type t, object? p, System.Globalization.CultureInfo culture) => val == null ? Visibility.Visible : Visibility.Collapsed;

        public object? ConvertBack(object val, Type t, object p, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
}
