using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using App;

public sealed class SteamGameViewModel : ViewModelBase
{
    /// <summary>
    /// Outer parsed response; each of its Game entries carries a value that is parsed a second time
    /// into ApiResponse.
    /// </summary>
    private NorriLix.Data.API.Steam.Root _Root;

    /// <summary>
    /// Null until a Game entry parses; the display properties fall back to empty text or an empty
    /// list while it or its Data is null.
    /// </summary>
    private ApiResponse _GameInfo;

    public SteamGameViewModel(int steamId)
    {
        SteamID = steamId;
    }

    private int _SteamID = 0;
    public int SteamID
    {
        get { return _SteamID; }
        set
        {
            if (value == _SteamID)
                return;

            _SteamID = value;
            OnPropertyChanged(nameof(SteamID));
        }
    }

    /// <summary>
    /// A zero or negative id means there are no details; a failed load sets SteamID to 0, which
    /// turns this false.
    /// </summary>
    public bool HasInfo
    {
        get
        {
            return SteamID > 0;
        }
    }

    private bool _IsExpanded = false;
    public bool IsExpanded
    {
        get { return _IsExpanded; }
        set
        {
            if (value == _IsExpanded)
                return;

            _IsExpanded = value;

            // Only expanding starts a load, and collapsing just stores the flag. GetModInfos
            // returns at its first await, so IsExpanded is announced while the load is still
            // pending.
            if (value == true)
            {
                GetModInfos();
            }

            OnPropertyChanged(nameof(IsExpanded));
        }
    }

    /// <summary>
    /// Set only after a full successful load; a failure instead clears SteamID, so the HasInfo
    /// check ends later calls.
    /// </summary>
    private bool isModInfoLoaded = false;
    private async void GetModInfos()
    {
        if (HasInfo == false)
            return;
        if (isModInfoLoaded == true)
            return;

        Application.Current.Dispatcher.Invoke(delegate
        {
            IsLoadingInfos = true;
            OnPropertyChanged(nameof(IsLoadingInfos));
        });

        await Task.Delay(1000);

        var info = await UserSession.GetModForSteamID(SteamID);
        // A null response ends the load the same way as a parse failure: IsLoadingInfos goes false
        // and SteamID is set to 0.
        if (info == null)
        {
            IsLoadingInfos = false;
            SteamID = 0;
            return;
        }

        try
        {
            _Root = JsonSerializer.Deserialize<NorriLix.Data.API.Steam.Root>(info);
        }
        catch (JsonException ex)
        {
            SessionState.LogInfo(ex.Message);
            _Root = null;
        }
        if (_Root != null)
        {
            // Only the first Game entry is used, because the loop breaks after it whether or not
            // it parses; a parse error is logged and shown in a message box, and _GameInfo stays
            // unset.
            foreach (var c in _Root.Game)
            {
                try
                {
                    _GameInfo = JsonSerializer.Deserialize<ApiResponse>(c.Value);
                    break;
                }
                catch (JsonException ex)
                {
                    SessionState.LogInfo(ex.Message);
                    MessageBox.Show($"Steam app {SteamID} has incorrect info from NorriLix: {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
                }
            }
        }

        // A missing root, no parsed entry and a response whose Success is false are all treated as
        // a failed fetch.
        if (_Root == null || _GameInfo == null || !_GameInfo.Success)
        {
            IsLoadingInfos = false;
            SteamID = 0;
            return;
        }

        isModInfoLoaded = true;

        // Runs on the UI thread so bindings re-read the four display properties. The flag is
        // cleared through its field, so DownloadIconMargin is not announced here, unlike in the
        // setter.
        Application.Current.Dispatcher.Invoke(delegate
        {
            OnPropertyChanged(nameof(SystemRequirementsMinimum));
            OnPropertyChanged(nameof(SystemRequirementsRecommended));
            OnPropertyChanged(nameof(GameDescription));
            OnPropertyChanged(nameof(Screenshots));
            _IsLoadingInfos = false;
            OnPropertyChanged(nameof(IsLoadingInfos));
            ProgressTracker.IncrementEntryEighteenAsync();
        });
    }

    private bool _IsLoadingInfos = false;
    /// <summary>
    /// Changing this also raises a notification for DownloadIconMargin.
    /// </summary>
    public bool IsLoadingInfos
    {
        get
        {
            return _IsLoadingInfos;
        }
        set
        {
            if (value == _IsLoadingInfos)
                return;

            _IsLoadingInfos = value;
            OnPropertyChanged(nameof(IsLoadingInfos));
            OnPropertyChanged("DownloadIconMargin");
        }
    }

    /// <summary>
    /// Each read builds a new RelayCommand, and both commands act on the current SteamID.
    /// </summary>
    public RelayCommand OpenInSteamCommand => new RelayCommand(new Action<object>(OpenInSteam), null);

    public RelayCommand InstallInSteamCommand => new RelayCommand(new Action<object>(InstallInSteam), null);

    private void OpenInSteam(object obj)
    {
        try
        {
            Process.Start(new ProcessStartInfo($"steam://nav/games/details/{SteamID}") { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            ErrorReporter.Report(ex.Message, string.Empty);
        }
    }

    private void InstallInSteam(object obj)
    {
        try
        {
            Process.Start(new ProcessStartInfo($"steam://install/{SteamID}") { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            ErrorReporter.Report(ex.Message, string.Empty);
        }
    }

    /// <summary>
    /// Each text property wraps the game's text in a span markup string that includes the
    /// SteamSalmon brush as hex; with no details loaded the inner text is empty, but the wrapper is
    /// still returned.
    /// </summary>
    public string SystemRequirementsMinimum
    {
        get
        {
            return $"<span font-size=\"24\" color=\"" +
                $"{AppExtensions.ToHexString((SolidColorBrush)Application.Current.FindResource("SteamSalmon"))}" +
                "\">" +
                $"{_GameInfo?.Data?.PcRequirements?.Minimum ?? string.Empty}" +
                "</span>";
        }
    }

    public string SystemRequirementsRecommended
    {
        get
        {
            return $"<span font-size=\"24\" color=\"" +
                $"{AppExtensions.ToHexString((SolidColorBrush)Application.Current.FindResource("SteamSalmon"))}" +
                "\">" +
                $"{_GameInfo?.Data?.PcRequirements?.Recommended ?? string.Empty}" +
                "</span>";
        }
    }

    public string GameDescription
    {
        get
        {
            return $"<span font-size=\"24\" color=\"" +
                $"{AppExtensions.ToHexString((SolidColorBrush)Application.Current.FindResource("SteamSalmon"))}" +
                "\">" +
                $"{_GameInfo?.Data?.AboutTheGame ?? string.Empty}" +
                "</span>";
        }
    }

    /// <summary>
    /// Never returns null: a missing _GameInfo, Data or list yields a new empty list, and otherwise
    /// the loaded list itself is returned.
    /// </summary>
    public List<ImageInfo> Screenshots
    {
        get
        {
            List<ImageInfo> result = null;
            if (_GameInfo != null && _GameInfo.Data != null)
                result = _GameInfo.Data.Screenshots;
            return result == null ? new List<ImageInfo>(0) : result;
        }
    }
}
