/*
 * The signed-in user's session: the one HttpClient the program's web calls share, the user who is
 * signed in (none until a sign-in provides one), and the decoding of images the server sends. The
 * calls to the program's own server (covers, avatars, mod info) are in stubs/UserSession.Server.cs.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Windows.Media.Imaging;

public sealed partial class UserSession
{
    private static readonly UserSession instance = new UserSession();

    private static UserAccount currentUser;

    private static HttpClient client;

    /// <summary>
    /// The client every web call of the program goes through. It is made at its first use, after the
    /// settings have loaded, with the proxy they name; a change of them applies from the next start.
    /// </summary>
    public static HttpClient Client => client ??= new HttpClient(CreateHandler(App.UserSettings.AppSettings.UseProxy, App.UserSettings.AppSettings.ProxyAddress, App.UserSettings.AppSettings.ProxyUsername, App.UserSettings.AppSettings.ProxyPassword));

    /// <summary>
    /// While useProxy is on, every request goes through the proxy at address (built as the settings
    /// page's "Check proxy" builds it), signing in with the user name and password when a user name
    /// is set; otherwise, or while the address is no absolute address (which "Check proxy" reports),
    /// the handler keeps the system's default proxy.
    /// </summary>
    internal static HttpClientHandler CreateHandler(bool useProxy, string address, string userName, string password)
    {
        var handler = new HttpClientHandler();
        if (useProxy && System.Uri.TryCreate(address, System.UriKind.Absolute, out System.Uri proxyAddress))
        {
            handler.Proxy = new WebProxy
            {
                Address = proxyAddress,
                BypassProxyOnLocal = false,
                Credentials = string.IsNullOrEmpty(userName) ? null : new NetworkCredential(userName, password),
            };
        }
        return handler;
    }

    public static UserSession GetInstance() => instance;

    /// <summary>The signed-in user, or null while nobody is signed in.</summary>
    public static UserAccount GetCurrentUser() => currentUser;

    /// <summary>Set by the sign-in once the server has accepted the user; null signs out.</summary>
    internal static void SetCurrentUser(UserAccount user)
    {
        currentUser = user;
    }

    /// <summary>True when a network connection is there.</summary>
    public bool IsOnline() => !LicenseManager.Connectivity.NoInternetConnection();

    /// <summary>True while nobody is signed in.</summary>
    public bool LoginRequired() => currentUser == null;

    /// <summary>Decodes image bytes (PNG, JPEG, ...) into a frozen bitmap that any thread may use.</summary>
    public static BitmapSource ToBitmapSource(byte[] data)
    {
        var image = new BitmapImage();
        using (var stream = new MemoryStream(data))
        {
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
        }
        image.Freeze();
        return image;
    }
}

/// <summary>The signed-in user as the server describes it.</summary>
public sealed class UserAccount
{
    public int Id { get; set; }

    public string Email { get; set; }
}

/// <summary>The web client of the game and release look-ups: the session's one client.</summary>
public static class GameRepository
{
    public static HttpClient HttpClient => UserSession.Client;
}
