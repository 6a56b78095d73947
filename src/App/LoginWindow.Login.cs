/*
 * The login window's other half: the launch after the update check, the login itself and the
 * update install. DeferredLaunch shows the login form and, when a login is remembered, signs in
 * with it at once. PerformLogin checks the e-mail address, asks the sign-in service, makes the
 * account it accepts the session's user, remembers the login when asked to and closes the window
 * with a true DialogResult. InstallUpdate fetches the installer of the offered version and runs
 * it; when none is found the launch goes on.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;

namespace App;

public sealed partial class LoginWindow
{
    private void DeferredLaunch()
    {
        LoginPanel.Visibility = Visibility.Collapsed;
        ContentGrid.Visibility = Visibility.Visible;

        RememberLogin = UserSettings.AppSettings.RememberLogin;
        if (!RememberLogin)
            return;

        Email = UserSettings.AppSettings.Email;
        Password = UserSettings.AppSettings.Password;
        if (!string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password))
            PerformLogin();
    }

    private async void PerformLogin()
    {
        TryLoggingIn = true;
        LoginFailureMessage = string.Empty;

        // A malformed address is rejected without asking the sign-in service.
        if (!_emailAddressAttribute.IsValid(Email))
        {
            ShowLoginFailure(true);
            return;
        }

        UserAccount account;
        try
        {
            account = await SignInService.SignInAsync(Email, Password);
        }
        catch (Exception ex)
        {
            SessionState.LogInfo("Login failed: " + ex.Message);
            ShowLoginFailure(false);
            return;
        }

        if (account == null)
        {
            ShowLoginFailure(true);
            return;
        }

        UserSession.SetCurrentUser(account);

        UserSettings.AppSettings.RememberLogin = RememberLogin;
        UserSettings.AppSettings.Email = RememberLogin ? Email : string.Empty;
        UserSettings.AppSettings.Password = RememberLogin ? Password : string.Empty;
        UserSettings.SaveSettings();

        DialogResult = true;
    }

    private async Task InstallUpdate(bool isStable, bool atStableBranch, Version version)
    {
        StatusText.Text = "Updating to " + version;

        string installer = await UpdateServer.DownloadInstallerAsync(version, isStable, atStableBranch);
        if (installer == null)
        {
            SessionState.LogInfo("No installer found for version " + version);
            DeferredLaunch();
            return;
        }

        Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true });
        Environment.Exit(0);
    }
}
