/*
 * Stand-in for the relay server that links the program with its mobile companion app. That server
 * cannot be had here, so a connection never succeeds: no pairing password is handed out.
 */
using System.Threading.Tasks;

internal static class MobileRelayServer
{
    /// <summary>The pairing password, or null when no connection was made.</summary>
    public static Task<string> ConnectAsync() => Task.FromResult<string>(null);
}
