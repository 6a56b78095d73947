/*
 * The parts of the dashboard's fetched data: the cover shown at the top (GameImage), a game of the
 * top-five list (GameSummary), one recent achievement (AchievementEntry), the request percentages
 * (DashboardPercentages), the message of the day (AioMessage) and the whole reply (DashboardData).
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using App;

public sealed class GameImage
{
    [JsonPropertyName("titleName")]
    public string TitleName { get; set; }

    [JsonPropertyName("titleId")]
    public int TitleId { get; set; }

    [JsonPropertyName("image")]
    public byte[] ImageBytes { get; set; }
}

public sealed class GameSummary : ViewModelBase
{
    private bool isFree;

    [JsonPropertyName("titleid")]
    public int TitleId { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("TotalHits")]
    public int TotalHits { get; set; }

    /// <summary>True for the free titles the dashboard puts first.</summary>
    [JsonIgnore]
    public bool IsFree => isFree;

    public void MarkAsFree(bool free)
    {
        isFree = free;
        OnPropertyChanged(nameof(IsFree));
    }
}

public sealed class AchievementEntry
{
    [JsonPropertyName("titleid")]
    public int TitleId { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("achievement")]
    public string Achievement { get; set; }

    [JsonPropertyName("username")]
    public string UserName { get; set; }
}

public sealed class DashboardPercentages
{
    [JsonPropertyName("trainerRequests")]
    public double TrainerRequestsPercentage { get; set; }

    [JsonPropertyName("boostedTrainers")]
    public double BoostedTrainerPercentage { get; set; }

    [JsonPropertyName("fundedRequests")]
    public double FundedRequestsPercentage { get; set; }
}

public sealed class AioMessage
{
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [JsonPropertyName("message")]
    public string Message { get; set; }
}
