/*
 * Drives the launcher's login window: after the window first renders it asks the release server
 * for a version, then either installs an update or continues through DeferredLaunch.
 * CheckForUpdates turns version strings into integers by removing one fixed substring, reads the
 * preview feed only when preview versions are enabled, and turns any failure into a no-update
 * result. The window is its own DataContext, so its properties raise PropertyChanged for the XAML
 * bindings. The two RelayCommands read TryLoggingIn, Email and Password to decide whether Log in
 * and Cancel are enabled.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace App;

public sealed partial class LoginWindow : AppWindowBase, INotifyPropertyChanged
{
    private static readonly EmailAddressAttribute _emailAddressAttribute = new();

    private bool _rememberLogin;
    private bool _tryLoggingIn;

    private string _email = string.Empty;
    private string _password = string.Empty;
    private string _loginFailureMessage = string.Empty;
    private bool _loginFailed;

    public LoginWindow()
    {
        // This runs before InitializeComponent, so the window opens minimized when a command-line
        // marker is present or the background-start setting is on.
        if (Environment.CommandLine.Contains(ResourceStringTable.GetString(105032949)) || UserSettings.AppSettings.StartInBackground)
            WindowState = WindowState.Minimized;

        // DataContext must be set before the XAML loads so the bindings to Email, RememberLogin
        // and the commands resolve against this window.
        DataContext = this;
        InitializeComponent();

        // The update check waits for ContentRendered so the window is drawn before any network
        // call.
        ContentRendered += async (_, _) =>
        {
            SingleInstanceApp.ApplyFontSize(null, this);

            var checkForUpdates = await CheckForUpdates();

            // A null Version means the check failed, so startup continues exactly as when nothing
            // newer exists.
            if (!checkForUpdates.NewerAvailable || checkForUpdates.Version == null)
            {
                DeferredLaunch();
            }
            else
            {
                await InstallUpdate(checkForUpdates.IsStable, checkForUpdates.AtStableBranch, checkForUpdates.Version);
            }
        };
    }

    /// <summary>
    /// Version is null only when an exception was caught, and then every flag is false.
    /// </summary>
    private static async Task<(bool NewerAvailable, bool IsStable, bool AtStableBranch, Version? Version)>
        CheckForUpdates()
    {
        try
        {
            // A string that is still not numeric after the removal throws FormatException, which
            // the outer catch turns into the no-update result.
            var currentVersion = Convert.ToInt32(ResourceStringTable.GetString(105033133).Replace(ResourceStringTable.GetString(105045964), string.Empty));

            // Only HttpRequestException from this first request is swallowed, so an unreachable
            // release feed falls through to the preview and final checks.
            try
            {
                var newRelease = await GameRepository.HttpClient.GetStringAsync(ResourceStringTable.GetString(105003306));

                if (!string.IsNullOrEmpty(newRelease))
                {
                    if (Convert.ToInt32(newRelease.Replace(ResourceStringTable.GetString(105045964), string.Empty)) >
                        currentVersion)
                    {
                        return (true, false, true, Version.Parse(newRelease));
                    }

                    // Equal versions end the check with no update, so the preview feed is not
                    // consulted.
                    if (Convert.ToInt32(newRelease.Replace(ResourceStringTable.GetString(105045964), string.Empty)) ==
                        currentVersion)
                    {
                        return (false, false, true, Version.Parse(newRelease));
                    }
                }
            }
            catch (HttpRequestException)
            {
            }

            // A preview is returned only when its number is strictly greater than the current one.
            if (UserSettings.AppSettings.IncludePreviewVersions)
            {
                var newPrerelease =
                    await GameRepository.HttpClient.GetStringAsync(ResourceStringTable.GetString(105018481));
                if (Convert.ToInt32(newPrerelease.Replace(ResourceStringTable.GetString(105045964), string.Empty)) >
                    currentVersion)
                {
                    return (true, true, false, Version.Parse(newPrerelease));
                }
            }

            // The final request decides the result: a response of 120 against a current 110
            // reports an update, while 110 does not.
            var newVersionResponse =
                await GameRepository.HttpClient.GetStringAsync(ResourceStringTable.GetString(105019373));

            return (Convert.ToInt32(newVersionResponse.Replace(ResourceStringTable.GetString(105045964), string.Empty)) >
                    currentVersion, false, false, Version.Parse(newVersionResponse));
        }
        catch (Exception ex)
        {
            // Every other failure, including parse errors and HTTP errors after the first request,
            // is logged and reported as no update.
            SessionState.LogInfo(ResourceStringTable.GetString(105003360) + ex.Message);
            return (false, false, false, null);
        }
    }

    /// <summary>
    /// Because this is async void, callers continue at once and the message appears after the
    /// one-second delay.
    /// </summary>
    private async void ShowLoginFailure(bool isLoginRejected)
    {
        await Task.Delay(1000);

        // A rejected login uses the busy text while SessionState.IsBusy is set. Any other failure
        // uses the generic error text, formatted with no arguments.
        LoginFailureMessage = isLoginRejected
            ? SessionState.IsBusy ? LocalizationCatalog.LoginRejectedBusyMessage.GetValue() : LocalizationCatalog.LoginRejectedMessage.GetValue()
            : string.Format(LocalizationCatalog.LoginErrorMessage.GetValue(), Array.Empty<object>());
        TryLoggingIn = false;
    }

    public bool RememberLogin
    {
        get => _rememberLogin;
        set
        {
            if (value == _rememberLogin) return;
            _rememberLogin = value;
            OnPropertyChanged();
        }
    }

    public bool TryLoggingIn
    {
        get => _tryLoggingIn;
        set
        {
            if (value == _tryLoggingIn) return;
            _tryLoggingIn = value;
            OnPropertyChanged();
        }
    }

    public string Email
    {
        get => _email;
        set
        {
            if (value == _email) return;
            _email = value;
            OnPropertyChanged();
        }
    }

    public string Password
    {
        get => _password;
        set
        {
            if (value == _password) return;
            _password = value;
            OnPropertyChanged();
        }
    }

    public string LoginFailureMessage
    {
        get => _loginFailureMessage;
        set
        {
            // LoginFailed is recomputed before the equality check, so setting an empty message
            // always clears the failure flag.
            LoginFailed = !string.IsNullOrEmpty(value);

            if (value == _loginFailureMessage) return;
            _loginFailureMessage = value;
            OnPropertyChanged();
        }
    }

    public bool LoginFailed
    {
        get => _loginFailed;
        set
        {
            if (value == _loginFailed) return;
            _loginFailed = value;
            OnPropertyChanged();
        }
    }

    public RelayCommand LoginCommand
    {
        // A new command is built on every get. Log in stays disabled while TryLoggingIn is true or
        // while Email or Password is empty.
        get => new(_ => PerformLogin(), _ =>
        {
            if (TryLoggingIn)
                return false;

            if (string.IsNullOrEmpty(Email))
                return false;

            return !string.IsNullOrEmpty(Password);
        });
    }

    public RelayCommand CancelCommand
    {
        // Ends the process with exit code 0 and is disabled while TryLoggingIn is true.
        get => new(_ => { Environment.Exit(0); }, _ => !TryLoggingIn);
    }

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void PasswordInput_PasswordChanged(object sender, RoutedEventArgs e)
    {
        // The PasswordBox is not bound, so each change replaces Password with the hex hash of the
        // full text entered; a cleared box leaves it empty.
        Password = SecretProtector.HashToHex(((PasswordBox)sender).Password);
    }

    private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
    {
        try
        {
            // UseShellExecute hands the address to the shell. Any failure to start is swallowed,
            // and the click then does nothing.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri)
            {
                UseShellExecute = true
            });
        }
        catch (Exception)
        {
            // ignore
        }
    }

    #endregion

    private void AutoLogin_Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
    {
        // Fills both fields from fixed strings with remembering turned off, then runs the login
        // command directly.
        RememberLogin = false;
        Email = ResourceStringTable.GetString(105039761);
        Password = LocalizationCatalog.AutoLoginPassword.GetValue();
        LoginCommand.Execute(null);
    }
}
