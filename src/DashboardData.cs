/*
 * The dashboard's fetched data, as SessionState.FetchTrainerAsync hands it over: the top
 * downloads, the popular and free games, the latest trainer updates, the request percentages, the
 * cover, the messages and the most recent achievements. A list the reply lacks stays null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

public sealed class DashboardData
{
    [JsonPropertyName("topDownloads")]
    public List<GameTitle> TopDownloads { get; set; }

    [JsonPropertyName("percentages")]
    public List<DashboardPercentages> Percentages { get; set; }

    [JsonPropertyName("mostPopularGames")]
    public List<GameSummary> MostPopularGames { get; set; }

    [JsonPropertyName("freeTitles")]
    public List<GameSummary> FreeTitles { get; set; }

    [JsonPropertyName("latestTrainers")]
    public List<GameInfo> LatestTrainers { get; set; }

    [JsonPropertyName("coverImage")]
    public List<GameImage> CoverImage { get; set; }

    [JsonPropertyName("aioMessage")]
    public List<AioMessage> AioMessage { get; set; }

    [JsonPropertyName("mostRecentAchievements")]
    public List<AchievementEntry> MostRecentAchievements { get; set; }
}
