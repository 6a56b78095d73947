/*
 * Holds one game's catalogue entry as read by System.Text.Json, with JsonPropertyName mapping each
 * JSON key to a property, and supplies its cover image lazily for WPF binding. GameCover returns
 * the cached bitmap when there is one. Otherwise it starts LoadGameCover in the background and
 * returns App.SessionState.EnabledIcon in the meantime. When UserSession.LoadCoverAsync yields a
 * bitmap, LoadGameCover stores it and raises a property change, so bound views read the getter
 * again and get the real cover.
 */
using System;
using System.Text.Json.Serialization;
using System.Windows.Media.Imaging;

/// <summary>
///     Represents the main properties of a game and its cover.
/// </summary>
public sealed class GameInfo : ViewModelBase
{
    /// <summary>
    /// Stays null until a cover has loaded; only LoadGameCover fills it, through the private setter
    /// of GameCover.
    /// </summary>
    private BitmapSource _gameCover;

    /// <summary>
    ///     The game's title ID.
    /// </summary>
    [JsonPropertyName("titleid")] public int TitleID { get; set; }

    [JsonPropertyName("ID")] public int ID { get; set; }

    /// <summary>
    ///     The name of the game.
    /// </summary>
    [JsonPropertyName("Title")] public string Title { get; set; }

    /// <summary>
    ///     The platforms that the game can run on.
    /// </summary>
    [JsonPropertyName("Platform")] public string Platform { get; set; }

    /// <summary>
    ///     A short description of the game.
    /// </summary>
    [JsonPropertyName("Description")] public string Description { get; set; }

    /// <summary>
    ///     The game version.
    /// </summary>
    [JsonPropertyName("gameVersion")] public string GameVersion { get; set; }

    [JsonPropertyName("Features")] public string Features { get; set; }

    [JsonPropertyName("Instructions")] public string Instructions { get; set; }

    /// <summary>
    ///     The total amount of downloads.
    /// </summary>
    [JsonPropertyName("TotalHits")] public int TotalHits { get; set; }

    [JsonPropertyName("isLifeTime")] public bool IsLifetime { get; set; }

    /// <summary>
    ///     The amount of downloads within the last week.
    /// </summary>
    [JsonPropertyName("WeeklyHits")] public int WeeklyHits { get; set; }

    /// <summary>
    ///     The name of the user who submitted the game.
    /// </summary>
    [JsonPropertyName("SubmittedBy")] public string SubmittedBy { get; set; }

    [JsonPropertyName("authorrating")] public double Authorrating { get; set; }

    [JsonPropertyName("userratings")] public double Userratings { get; set; }

    [JsonPropertyName("authorvotes")] public int Authorvotes { get; set; }

    /// <summary>
    /// Because DateTime is not nullable, a JSON null here makes deserialization throw, unlike
    /// AddedDate. A missing key leaves the default value.
    /// </summary>
    [JsonPropertyName("theDate")] public DateTime TheDate { get; set; }

    [JsonPropertyName("addedDate")] public DateTime? AddedDate { get; set; }

    /// <summary>
    /// Typed as object, so System.Text.Json keeps whatever JSON value appears as a JsonElement
    /// rather than converting it.
    /// </summary>
    [JsonPropertyName("vrsupport")] public object Vrsupport { get; set; }

    [JsonPropertyName("distDigital")] public bool? DistDigital { get; set; }

    [JsonPropertyName("distGog")] public bool? DistGog { get; set; }

    [JsonPropertyName("distOculus")] public bool? DistOculus { get; set; }

    [JsonPropertyName("distOrigin")] public bool? DistOrigin { get; set; }

    [JsonPropertyName("distSteam")] public bool? DistSteam { get; set; }

    [JsonPropertyName("distUplay")] public bool? DistUplay { get; set; }

    [JsonPropertyName("distWindows")] public bool? DistWindows { get; set; }

    [JsonPropertyName("tmCompatible")] public bool? TmCompatible { get; set; }

    [JsonPropertyName("versionFileName")] public string VersionFileName { get; set; }

    [JsonPropertyName("distBethesda")] public bool? DistBethesda { get; set; }

    [JsonPropertyName("tmException")] public bool? TmException { get; set; }

    [JsonPropertyName("optionCount")] public int? OptionCount { get; set; }

    /// <summary>
    /// Read as a JSON number, whereas the neighbouring dist fields take true or false.
    /// </summary>
    [JsonPropertyName("distEpic")] public int? DistEpic { get; set; }

    [JsonPropertyName("distGamepass")] public bool? DistGamepass { get; set; }

    [JsonPropertyName("distUplayPlus")] public bool? DistUplayPlus { get; set; }

    [JsonPropertyName("distRockstar")] public bool? DistRockstar { get; set; }

    [JsonPropertyName("distLinux")] public bool? DistLinux { get; set; }

    [JsonPropertyName("rgb")] public bool? Rgb { get; set; }

    [JsonPropertyName("mobile")] public bool? Mobile { get; set; }

    /// <summary>
    ///     Date and time of the last modification.
    /// </summary>
    [JsonPropertyName("datetime_modified")] public DateTime? DatetimeModified { get; set; }

    [JsonPropertyName("aioFileName")] public string AioFileName { get; set; }

    /// <summary>
    ///     The game cover.
    /// </summary>
    [JsonIgnore]
    public BitmapSource GameCover {
        get {
            // Once a cover is cached, every later read returns it without starting another load.
            if (_gameCover is { } bitmap)
                return bitmap;
            // Nothing waits for this call, and each read made before a cover arrives starts
            // another load.
            LoadGameCover();
            return App.SessionState.EnabledIcon;
        }

        // JsonIgnore on the property keeps the cover out of serialization, and this private setter
        // means only this class can assign it.
        private set => _gameCover = value;
    }

    private async void LoadGameCover()
    {
        // A TitleID of 0 never loads, so such a game keeps showing the placeholder.
        if (TitleID == 0) return;
        var game = await UserSession.LoadCoverAsync(TitleID);
        // A null result leaves _gameCover empty, so the next read of GameCover tries again.
        if (game == null) return;
        GameCover = game;
        // The notification makes bindings call the getter again, which now takes the cached
        // branch.
        OnPropertyChanged(ResourceStringTable.GetString(105038874));
    }
}
