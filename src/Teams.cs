/*
 * Maps a game's boost record from JSON and adds computed display and eligibility properties. The
 * cover image is fetched in the background the first time it is needed and cached. A generic
 * response wraps success plus data.
 */
using System.Text.Json.Serialization;
using System.Windows.Media.Imaging;
using App;

public sealed class GameBoost : ViewModelBase
{
    private BitmapSource? cacheGameCover;
    [JsonPropertyName("titleidref")]
    public int Titleidref { get; set; }
    [JsonPropertyName("name")]
    public string Name { get; set; } = null!;
    [JsonPropertyName("boostRC")]
    public int BoostRC { get; set; }
    [JsonPropertyName("status")]
    public string Status { get; set; } = null!;
    [JsonPropertyName("user_id")]
    public int? UserId { get; set; } = null!;
    [JsonPropertyName("boostDate")]
    public string BoostDate { get; set; } = null!;
    [JsonPropertyName("boostable")]
    public bool Boostable { get; set; }
    [JsonIgnore]
    public string BindableBoostDate => string.IsNullOrEmpty(BoostDate) ? ResourceStringTable.GetString(105039795) : BoostDate;
    [JsonIgnore]
    public bool IsBoosted { get; set; }
    [JsonIgnore]
    public bool EligibleForBoost => !IsBoosted && Boostable;
    [JsonIgnore]
    public bool BoostedByCurrentUser { get { if (IsBoosted && UserId.HasValue) return UserId.Value == UserSession.GetCurrentUser().Id; else return false; } }
    private async void GetCoverAsync()
    {
        var cover = await UserSession.LoadCoverAsync(Titleidref);
        // A null result leaves the cache empty, so the next getter read starts another fetch.
        if (cover is not null)
        {
            GameCover = cover;
            OnPropertyChanged(ResourceStringTable.GetString(105038874));
        }
    }
    [JsonIgnore]
    public BitmapSource GameCover { get { if (cacheGameCover is not null) return cacheGameCover; GetCoverAsync(); return SessionState.EnabledIcon; } private set => cacheGameCover = value; }
}

public sealed class ApiResponse
{
    [JsonPropertyName("success")]
    public bool Success { get; set; }
    [JsonPropertyName("data")]
    public AppDetails Data { get; set; }
}
