/*
 * The program's own LicenseManager (not System.ComponentModel's, which this name hides): for now it
 * only tells whether a network connection is there.
 */
using System.Net.NetworkInformation;

public static class LicenseManager
{
    public static class Connectivity
    {
        /// <summary>True when no network interface is up.</summary>
        public static bool NoInternetConnection() => !NetworkInterface.GetIsNetworkAvailable();
    }
}
