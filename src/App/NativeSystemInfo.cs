/*
 * The Windows version the program runs on (read once) and the first version whose windows take a
 * system backdrop (Windows 11, build 22000), which SuspendingWindow compares with >=.
 */
using System;

namespace App
{
    internal static class NativeSystemInfo
    {
        private static readonly Version minimumVersion = new Version(10, 0, 22000);

        public static Version GetMinimumVersion() => minimumVersion;
    }

    internal static class NativeSystemInfoCache
    {
        private static Version version;

        public static Version GetNativeSystemInfo()
        {
            return version ??= Environment.OSVersion.Version;
        }
    }
}
