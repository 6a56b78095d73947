/*
 * One community request for a game that has no trainer yet, as the requests list shows it: the
 * game's name, the stores it is requested for, the credits funded so far and the date of the
 * request. RefreshDataContext tells bindings to read every value again after the entry changed,
 * e.g. once the user has funded it with credits.
 */
using System;
using App;

public sealed class GameFundingEntry : ViewModelBase
{
    /// <summary>The request's id on the server; funding it with credits names it.</summary>
    public int RequestId { get; set; }

    public string Name { get; set; } = string.Empty;

    /// <summary>Credits funded so far; the list sorts on it.</summary>
    public int Funding { get; set; }

    /// <summary>When the game was requested; the list sorts on it.</summary>
    public DateTime RequestDate { get; set; }

    public bool IsBethesda { get; set; }
    public bool IsCHChoice { get; set; }
    public bool IsEaPlay { get; set; }
    public bool IsEpic { get; set; }
    public bool IsGamePass { get; set; }
    public bool IsGog { get; set; }
    public bool IsRetail { get; set; }
    public bool IsRockstarLauncher { get; set; }
    public bool IsSteam { get; set; }
    public bool IsUbisoft { get; set; }
    public bool IsUbisoftPlus { get; set; }
    public bool IsWindowsStore { get; set; }

    public void RefreshDataContext()
    {
        UpdateAllProperties();
    }
}
