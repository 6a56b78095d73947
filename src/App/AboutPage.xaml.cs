/*
 * Code-behind for the about page. The three text and grid click handlers each set SelectedPage on
 * the shared view data context to Requests, which switches the main view. The image click opens
 * the news site in the default browser. Any exception from the launch is caught and handed to
 * ErrorReporter with its message and an empty URL, so it never reaches the caller.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// AboutPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class AboutPage : Page
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Like the other two navigation handlers, this one selects the Requests page.
        /// </summary>
        private void HomePage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ActiveViewLocator.GetViewDataContext().SelectedPage = AppPage.Requests;
        }

        private void RequestsTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ActiveViewLocator.GetViewDataContext().SelectedPage = AppPage.Requests;
        }

        private async void NavigateTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ActiveViewLocator.GetViewDataContext().SelectedPage = AppPage.Requests;
        }

        private void RSSTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // On .NET, UseShellExecute must be true for a URL to open in the default browser;
                // otherwise Process.Start treats the URL as a file to execute.
                Process.Start(new ProcessStartInfo("https://www.rockstargames.com/newswire") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                string stringUrl = string.Empty;
                ErrorReporter.AddMessage(strMsg, stringUrl);
            }
        }
    }
}
