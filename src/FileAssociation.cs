/*
 * Registers the tool's file type with Windows by writing class keys to the registry. It writes a
 * description as the default value, an empty named value, an icon subkey holding the executable's
 * file name and a command subkey whose default value is the executable path plus a suffix. Every
 * key name and value comes from ResourceStringTable. On Windows 8 or later the same sequence is
 * repeated starting from a key opened under LocalMachine. Any failure, such as missing write
 * access, is logged and swallowed, so the caller carries on.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using App;

internal static class FileAssociation
{
    public static void RegisterFileAssociation()
    {
        try
        {
            // Runs only when the process file name equals a configured name, so a renamed or
            // hosted copy leaves the registry untouched.
            if (Path.GetFileName(Environment.ProcessPath) != ResourceStringTable.GetString(105033151))
                return;

            string exePath = Process.GetCurrentProcess().MainModule.FileName;

            // The class key is opened writable or created when absent, and each later subkey
            // follows the same open-or-create pattern.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(ResourceStringTable.GetString(105011186), true);
            if (key == null)
                key = Registry.ClassesRoot.CreateSubKey(ResourceStringTable.GetString(105011186));

            key.SetValue(string.Empty, ResourceStringTable.GetString(105011197));
            key.SetValue(ResourceStringTable.GetString(105010980), string.Empty);

            RegistryKey iconKey = key.OpenSubKey(ResourceStringTable.GetString(105011003), true);
            if (iconKey == null)
                iconKey = Registry.LocalMachine.CreateSubKey(ResourceStringTable.GetString(105011017), true);

            iconKey.SetValue(string.Empty, Path.GetFileName(exePath));
            iconKey.Close();

            // key is reassigned to the command subkey here, so the following SetValue writes to
            // that subkey and not to the class key.
            key = key.OpenSubKey(ResourceStringTable.GetString(105011064), true);
            if (key == null)
                key = Registry.ClassesRoot.CreateSubKey(ResourceStringTable.GetString(105010833));

            key.SetValue(string.Empty, exePath + ResourceStringTable.GetString(105010871));

            // Because 6.2.9200 is compared as a Version, any later build or version also passes.
            var windows8 = new Version(6, 2, 9200, 0);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= windows8)
            {
                key = Registry.LocalMachine.OpenSubKey(ResourceStringTable.GetString(105010877), true);
                if (key == null)
                    key = Registry.ClassesRoot.CreateSubKey(ResourceStringTable.GetString(105011186));

                key.SetValue(string.Empty, ResourceStringTable.GetString(105011197));
                key.SetValue(ResourceStringTable.GetString(105010980), string.Empty);

                iconKey = key.OpenSubKey(ResourceStringTable.GetString(105011003), true);
                if (iconKey == null)
                    iconKey = Registry.LocalMachine.CreateSubKey(ResourceStringTable.GetString(105011017));

                iconKey.SetValue(string.Empty, Path.GetFileName(exePath));
                iconKey.Close();

                key = key.OpenSubKey(ResourceStringTable.GetString(105011064), true);
                if (key == null)
                    key = Registry.ClassesRoot.CreateSubKey(ResourceStringTable.GetString(105010833));

                key.SetValue(string.Empty, Process.GetCurrentProcess().MainModule.FileName + ResourceStringTable.GetString(105010871));
            }
        }
        catch (Exception ex)
        {
            SessionState.LogInfo($"{ResourceStringTable.GetString(105010909)}{ex}");
        }
    }
}
