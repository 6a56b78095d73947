/*
 * Shows views as dialogs over a window, and navigates the main window. A token names the host that
 * a window registered for its dialogs; an empty token means the main window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed partial class GameLauncher : ContentControl
    {
        private static readonly Dictionary<string, FrameworkElement> hosts = new Dictionary<string, FrameworkElement>();

        public GameLauncher()
        {
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (_, _) => Close()));
        }

        public static void Register(string token, FrameworkElement host)
        {
            hosts[token] = host;
        }

        public static void Unregister(string token)
        {
            hosts.Remove(token);
        }

        public static void Navigate(object view, string token)
        {
            ActiveViewLocator.GetViewDataContext()?.Navigate(view);
        }

        public static void Navigate<T>(string token) where T : new()
        {
            Navigate(new T(), token);
        }

        /// <summary>Shows content as a dialog over the host of token; it stays until closed.</summary>
        public static GameLauncher ShowView(object content, string token)
        {
            var dialog = new GameLauncher { Content = content };
            FindHost(token)?.Children.Add(dialog);
            return dialog;
        }

        public static T ShowWindow<T>(string token) where T : new()
        {
            var content = new T();
            ShowView(content, token);
            return content;
        }

        /// <summary>Removes the dialog from its host, which unloads its content.</summary>
        public void Close()
        {
            (Parent as Panel)?.Children.Remove(this);
        }

        private static Panel FindHost(string token)
        {
            if (!string.IsNullOrEmpty(token) && hosts.TryGetValue(token, out var host))
            {
                return host as Panel ?? (host as ContentControl)?.Content as Panel;
            }
            return ActiveViewLocator.CurrentWindow?.DialogHost;
        }
    }
}
