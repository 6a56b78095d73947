/*
 * Stand-in for the calls UserSession makes to the program's own server: game covers and banners,
 * trainer covers, avatar images, the game list and mod info for a Steam id. That server and its
 * addresses are not in the repository, so no request is made: every call completes at once with
 * nothing found (null, or an empty list of avatars), and the callers keep their placeholders and
 * failure paths.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

public sealed partial class UserSession
{
    /// <summary>A game's cover by its title id: nothing found here.</summary>
    public static Task<BitmapSource> LoadCoverAsync(int titleId) => Task.FromResult<BitmapSource>(null);

    /// <summary>A game's large cover by its Steam id: nothing found here.</summary>
    public static Task<BitmapSource> urw(int steamId) => Task.FromResult<BitmapSource>(null);

    /// <summary>A game's banner by its title id: nothing found here.</summary>
    public static Task<BitmapSource> GetBanner(int titleId) => Task.FromResult<BitmapSource>(null);

    /// <summary>A trainer's cover by the trainer's id: nothing found here.</summary>
    public static Task<BitmapSource> GetTrainerCover(int trainerId) => Task.FromResult<BitmapSource>(null);

    /// <summary>The avatars a user may choose from: none here.</summary>
    public static Task<ObservableCollection<BitmapSource>> GetAvatarImagesAsync() => Task.FromResult(new ObservableCollection<BitmapSource>());

    /// <summary>The server's mod info (JSON) for a Steam id: nothing found here.</summary>
    public static Task<string> GetModForSteamID(int steamId) => Task.FromResult<string>(null);

}
