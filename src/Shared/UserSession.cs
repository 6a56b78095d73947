/*
 * The signed-in user's session: the one HttpClient the program's web calls share, the user who is
 * signed in (none until a sign-in provides one), and the decoding of images the server sends. The
 * calls to the program's own server (covers, avatars, mod info) are in stubs/UserSession.Server.cs.
 */
using System.IO;
using System.Net.Http;
using System.Windows.Media.Imaging;

public sealed partial class UserSession
{
    private static readonly UserSession instance = new UserSession();

    private static UserAccount currentUser;

    /// <summary>The client every web call of the program goes through.</summary>
    public static HttpClient Client { get; } = new HttpClient();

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
