/*
 * Lists installed Ubisoft Connect games by reading the local machine registry. On the first call
 * it stores the launcher's install location in a static field, and tries a second key if the first
 * is missing. It then walks each subkey of an installs key and keeps a subkey only if its path
 * value exists on disk and its name is not in the user's ignored list. Each kept game is named
 * after the last folder of its path.
 */
using App;
using System.Collections.Generic;

static class GameSourceOne
{
    /// <summary>
    /// Filled once and reused across calls; if neither key holds a value it stays empty, and the
    /// lookup runs again on the next call.
    /// </summary>
    internal static string? ubisoftInstallLocation;

    /// <summary>
    /// The folder of the launcher's external game UI, whose SavedSettings hold the profiles that
    /// StartBackupFromGameSaves watches. The program's value for it is not in the repository, so
    /// it stays empty and that backup reports the folder as missing.
    /// </summary>
    internal static string EsoCodeExternalUiDirectory = string.Empty;

    //Reads the registry to find Ubisoft Connect games that are installed
    public static List<GameItem> GetUbisoftInstalledGameLocationsOnDisk()
    {
        List<GameItem> foundGames = new List<GameItem>();
        Microsoft.Win32.RegistryKey? registeryKey = null;
        if (string.IsNullOrEmpty(ubisoftInstallLocation))
        {
            registeryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ResourceStringTable.GetString(105050407));
            if (registeryKey == null)
            {
                //If the X64 isn't found in the registery, just try this.
                registeryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ResourceStringTable.GetString(105050448));
            }

            if (registeryKey != null)
            {
                // The cast throws if the value is stored as a type other than a string.
                ubisoftInstallLocation = (string?)registeryKey.GetValue(ResourceStringTable.GetString(105050494));
            }
        }
        registeryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ResourceStringTable.GetString(105050255));
        if (registeryKey == null)
        {
            //If the X64 isn't found in the registery, just try this.
            registeryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ResourceStringTable.GetString(105050448));
        }

        if (registeryKey == null)
        {
            // Returns an empty list when the installs key cannot be opened.
            return foundGames;
        }

        string[] subKeys = registeryKey.GetSubKeyNames();

        foreach (string k in subKeys)
        {
            // The subkey name k serves as both the product id and the key checked against the
            // ignored list.
            Microsoft.Win32.RegistryKey? subkey = registeryKey.OpenSubKey(k);

            if (subkey != null)
            {
                string? val = subkey.GetValue(ResourceStringTable.GetString(105050494)) as string;
                if (string.IsNullOrEmpty(val) == false)
                {
                    // Turns forward slashes into the platform separator, so C:/Games/Foo becomes
                    // C:\Games\Foo on Windows before Directory.Exists and GetFileName see it.
                    val = val.Replace('/', System.IO.Path.DirectorySeparatorChar);
                }

                if (string.IsNullOrEmpty(val) == false && System.IO.Directory.Exists(val) == true && UserSettings.AppSettings.IgnoredInstalledGames.Contains(k) == false)
                {
                    // TrimEnd removes a trailing separator first, because GetFileName would
                    // otherwise return an empty name; C:\Games\Foo\ gives Foo.
                    foundGames.Add(new GameItem() { ProductId = k, Distribution = DistributionPlatform.UbisoftConnect, GameName = System.IO.Path.GetFileName(val.TrimEnd(System.IO.Path.DirectorySeparatorChar)) });
                }
            }
        }

        registeryKey.Dispose();
        return foundGames;
    }
}
