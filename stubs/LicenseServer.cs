/*
 * Stand-in for the program's licence server, from which a member downloads the key that lets the
 * trainers run offline. That server cannot be had here, so no key is ever handed out: the download
 * always fails.
 */
using System.Threading.Tasks;

internal static class LicenseServer
{
    /// <summary>Downloads and stores the user's offline key; false: no key is found here.</summary>
    public static Task<bool> DownloadOfflineKeyAsync() => Task.FromResult(false);
}
