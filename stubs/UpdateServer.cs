/*
 * Stand-in for the program's update server, which cannot be had here. It offers no update: no
 * installer is ever found, so the login window goes on with the launch.
 */
using System;
using System.Threading.Tasks;

internal static class UpdateServer
{
    /// <summary>The path of the downloaded installer for the version, or null when none is found.</summary>
    public static Task<string> DownloadInstallerAsync(Version version, bool isStable, bool atStableBranch)
    {
        return Task.FromResult<string>(null);
    }
}
