/*
 * The main view model's link to the mobile companion app: whether its relay server is connected,
 * the password the app pairs with, and whether a key sent from the app may first launch the game.
 */
using System.Threading.Tasks;

namespace App
{
    public sealed class MobileVM2 : ViewModelBase
    {
        private bool serverConnected;

        public bool ServerConnected
        {
            get => serverConnected;
            private set
            {
                serverConnected = value;
                OnPropertyChanged();
            }
        }

        public string MobilePassword { get; private set; }

        /// <summary>When set, a key from the app launches the game first if it isn't running.</summary>
        public bool LaunchGameOnKey { get; set; }

        /// <summary>Connects to the relay server; on success the server hands out the pairing password.</summary>
        public async Task<bool> ConnectAsync()
        {
            MobilePassword = await MobileRelayServer.ConnectAsync();
            ServerConnected = MobilePassword != null;
            return ServerConnected;
        }
    }
}
