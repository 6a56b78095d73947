using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using App;

public sealed class TrainerEntry2 : ViewModelBase
{
    private readonly GameInfo _game;
    private int _choiceIndex;
    private readonly bool _isLocal;
    private bool _initialized;
    private readonly List<string> _trainerOptions = new List<string>();
    private double _userRating = -1d;

    public TrainerEntry2(GameInfo game, int choiceIndex, bool isLocal)
    {
        _choiceIndex = choiceIndex;
        _game = game;
        _isLocal = isLocal;

        ReadOnlySpan<char> features = _game.Features.AsSpan();
        if (features.Contains('.'))
        {
            features = features.Slice(0, features.IndexOf('.'));
        }
        string[] parts = features.ToString()
            .Replace(Environment.NewLine, string.Empty)
            .Replace(ResourceStringTable.GetString(105007176), string.Empty)
            .Trim()
            .Split(',', StringSplitOptions.None);
        int extraCount = 0;
        for (int i = 0; i < parts.Length - 1; i++)
        {
            string part = parts[i].Trim();
            if (part.StartsWith(ResourceStringTable.GetString(104996524)))
            {
                extraCount++;
            }
            else
            {
                TrainerOptions.Add(part);
            }
        }
        if (extraCount > 0)
        {
            TrainerOptions.Add($"{ResourceStringTable.GetString(105037570)}{extraCount}{ResourceStringTable.GetString(104996537)}");
        }

        var stringBuilder = new StringBuilder();
        if (_game.DistSteam == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996552));
        }
        if (_game.DistUplay == true || _game.DistUplayPlus == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996570));
        }
        if (_game.DistEpic > 0)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996580));
        }
        if (_game.DistOrigin == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996593));
        }
        if (_game.DistRockstar == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996352));
        }
        if (_game.DistBethesda == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996369));
        }
        if (_game.DistGog == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996390));
        }
        if (_game.DistWindows == true || _game.DistGamepass == true)
        {
            stringBuilder.Append(ResourceStringTable.GetString(104996402));
        }
        Distribution = stringBuilder.ToString().TrimEnd(new[] { ' ', ',' });
        Userratings = _game.Userratings;
    }

    public List<string> TrainerOptions => _trainerOptions;

    public string Title => _game.Title + ResourceStringTable.GetString(104996419) + _game.GameVersion;

    public string Tooltip => _game.Title + ResourceStringTable.GetString(105041300) + _game.Description;

    public bool TrainerManagerCompatible => _game.TmCompatible == true;

    public bool RgbCompatible => _game.Rgb == true;

    public bool MobileCompatible => _game.Mobile == true;

    public string RatingCounts
    {
        get
        {
            return $"{ResourceStringTable.GetString(104996433)}{_game.Authorvotes}{ResourceStringTable.GetString(105045980)}";
        }
    }

    public string Updated => _game.TheDate.ToString(ResourceStringTable.GetString(104996448), CultureInfo.InvariantCulture) ?? ResourceStringTable.GetString(105038943);

    public string Distribution { get; init; }

    public string Author => _game.SubmittedBy;

    public string Downloaded
    {
        get
        {
            return $"{_game.TotalHits}{ResourceStringTable.GetString(104996471)}";
        }
    }

    public bool IsLifetime => _game.IsLifetime;

    public string Rating
    {
        get
        {
            return Math.Clamp(_game.Authorrating / _game.Authorvotes, 0d, 5d).ToString(ResourceStringTable.GetString(104995200));
        }
    }

    public double RatingValue => Math.Clamp(_game.Authorrating / _game.Authorvotes, 0d, 5d);

    public double Userratings
    {
        get => _userRating;
        set
        {
            if (value == _userRating)
                return;

            _userRating = value;
            if (_initialized)
            {
                int id = _game.ID;
                double rating = value;
                EmbeddedResources.Instance().Call(EmbeddedResources.GetResourceStream(), ">4V1Qp@n1b", new object[] { id, rating });
            }
            _initialized = true;
            OnPropertyChanged(ResourceStringTable.GetString(104995209));
        }
    }

    public RelayCommand UseTrainerCommand => new RelayCommand(UseTrainer, CanUseTrainer);

    public RelayCommand DownloadOfflineTrainerCommand => new RelayCommand(DownloadOfflineTrainer, CanDownloadOfflineTrainer);

    public RelayCommand DownloadTrainerCommand => new RelayCommand(DownloadTrainer, CanDownloadTrainer);

    private void UseTrainer(object parameter)
    {
        ShellViewModel shell = ActiveViewLocator.GetViewDataContext();
        shell.StartTrainerAsync(-1, _game, null, false);
    }

    private bool CanUseTrainer(object parameter)
    {
        return !string.IsNullOrEmpty(_game.AioFileName);
    }

    private void DownloadOfflineTrainer(object parameter)
    {
        ShellViewModel shell = ActiveViewLocator.GetViewDataContext();
        shell.LogDiagnostic(_game.Title, _game.ID, _choiceIndex, null);
    }

    private bool CanDownloadOfflineTrainer(object parameter)
    {
        return !string.IsNullOrEmpty(_game.AioFileName);
    }

    private async void DownloadTrainer(object parameter)
    {
        DialogChoice? result = await ConverterLoaders.TryGetGuidValueAsync(
            ClassIdentifiers.GuidSixth,
            ResourceStringTable.GetString(104996074),
            DialogChoice.Ok | DialogChoice.Cancel,
            null);
        if (result == DialogChoice.Cancel)
        {
            return;
        }
        try
        {
            string url = $"{ResourceStringTable.GetString(104996718)}{_game.ID}{ResourceStringTable.GetString(104996508)}";
            Process.Start(new ProcessStartInfo(url)
            {
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            ErrorReporter.ShowWarning(ex.Message, string.Empty);
        }
    }

    private bool CanDownloadTrainer(object parameter)
    {
        return string.IsNullOrEmpty(_game.AioFileName);
    }
}
