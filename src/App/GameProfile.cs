/*
 * One entry of UserSettings.RecentGames: the game a trainer was recently started for.
 */
using System.Text.Json.Serialization;

namespace App
{
    public sealed class GameProfile
    {
        [JsonPropertyName("GameId")]
        public int GameId { get; set; }
    }
}
