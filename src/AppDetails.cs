/*
 * The "data" part of a Steam store app-details reply (store.steampowered.com/api/appdetails), as
 * far as the Steam panel shows it: the PC requirements, the description, the screenshots and the
 * Metacritic score. Root is the reply itself: one entry per requested app id, each holding a
 * {"success", "data"} object that SteamGameViewModel reads into ApiResponse.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

public sealed class AppDetails
{
    [JsonPropertyName("pc_requirements")]
    public SpeedRange PcRequirements { get; set; }

    [JsonPropertyName("about_the_game")]
    public string AboutTheGame { get; set; }

    [JsonPropertyName("screenshots")]
    public List<ImageInfo> Screenshots { get; set; }

    [JsonPropertyName("metacritic")]
    public SearchResult Metacritic { get; set; }
}

/// <summary>One Steam screenshot.</summary>
public sealed class ImageInfo
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("path_thumbnail")]
    public string PathThumbnail { get; set; }

    [JsonPropertyName("path_full")]
    public string PathFull { get; set; }
}

namespace NorriLix.Data.API.Steam
{
    public sealed class Root
    {
        /// <summary>The reply's entries keyed by app id; each value is one {"success", "data"} object.</summary>
        [JsonExtensionData]
        public Dictionary<string, JsonElement> Game { get; set; }
    }
}
