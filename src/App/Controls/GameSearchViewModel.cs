/*
 * Filters the shared game catalogue by the typed name, then validates and submits that name with a
 * distribution number. Setting GameName rebuilds AllGamesList and flags a lone inactive match.
 * Validation drives HasError. SubmitRequest sends the name and choice remotely, reports the
 * outcome and closes on success.
 */
using System;
using System.Text.RegularExpressions;

namespace App.Controls;

public sealed class GameSearchViewModel : ViewModelBase
{
    private readonly ManualObservableCollection<GameTitle> _allGamesList = new();
    private int _distributionChoice;
    private bool _gameIsNotSupported;
    private string _gameName = string.Empty;
    private bool _isSubmitting;

    public ManualObservableCollection<GameTitle> AllGamesList => _allGamesList;

    public int DistributionChoice
    {
        get => _distributionChoice;
        set
        {
            if (value == _distributionChoice) return;
            _distributionChoice = value;
            OnPropertyChanged(nameof(DistributionChoice));
        }
    }

    public string GameName
    {
        get => _gameName;
        set
        {
            if (value == _gameName) return;
            _gameName = value;
            // A search runs only when the trimmed input has four or more characters. For example,
            // "abc def" splits into "abc" and "def", while "abc" just clears the list.
            if (value.Trim().Length > 3)
                ShowAvailableGames(value.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            else
                AllGamesList.Clear();
            OnPropertyChanged(nameof(GameName));
            UpdateAllProperties();
        }
    }

    private void ShowAvailableGames(string[] strings)
    {
        // Notifications are held off while the list is rebuilt, so bound views are not updated
        // once per added item.
        AllGamesList.CanNotify = false;
        AllGamesList.Clear();

        if (strings.Length > 0)
            foreach (var item in SessionState.AllGamesList)
            {
                var add = true;
                var item1 = item;

                // A game stays only if its name contains every word, ignoring case and word order.
                foreach (var s in strings)
                    if (!item1.Name.Contains(s, StringComparison.OrdinalIgnoreCase))
                    {
                        add = false;
                        break;
                    }

                if (add) AllGamesList.Add(item1);
            }

        AllGamesList.CanNotify = true;
        // True only when exactly one game matches and that game is not active.
        GameIsNotSupported = AllGamesList.Count == 1 && !AllGamesList[0].IsStatusActive;
    }

    public bool GameIsNotSupported
    {
        get => _gameIsNotSupported;
        set
        {
            if (value == _gameIsNotSupported) return;
            _gameIsNotSupported = value;
            OnPropertyChanged(nameof(GameIsNotSupported));
        }
    }

    public bool IsSubmitting
    {
        get => _isSubmitting;
        set
        {
            if (value == _isSubmitting) return;
            _isSubmitting = value;
            OnPropertyChanged(nameof(IsSubmitting));
        }
    }

    public RelayCommand SubmitRequestCommand => new(SubmitRequest, null);

    /// <summary>
    /// The name must begin and end with a letter or digit and may hold spaces, dots, underscores
    /// and hyphens in between. It must end in a dot plus an extension. For example, "my game.exe"
    /// passes, while "game" and " x.exe" fail.
    /// </summary>
    private static readonly Regex GameNameRegex = new(@"^[a-zA-Z0-9](?:[a-zA-Z0-9 ._-]*[a-zA-Z0-9])?\.[a-zA-Z0-9_-]+$");

    protected override string GetValidationError(string columnName)
    {
        if (columnName != nameof(GameName)) return string.Empty;
        if (!GameNameRegex.Match(GameName).Success) return Localization.Resources.submitNewGameWindow_InvalidProcessName;
        // This runs after the pattern because $ also matches before a final newline, so "a.exe\n"
        // passes the pattern and is caught here.
        if (GameName.Contains('\n') || GameName.Contains('\r')) return Localization.Resources.submitNewGameWindow_InvalidProcessName_NewLineCharacter;
        return string.Empty;
    }

    public override bool HasError => !string.IsNullOrEmpty(GetValidationError(nameof(GameName)));

    private async void SubmitRequest(object? _)
    {
        IsSubmitting = true;

        // Values from 0 to 11 pass silently, any other value is logged, and the submission goes
        // ahead either way.
        switch (DistributionChoice)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                break;
            default:
                Logger.Log(DistributionChoice.ToString(), LogLevel.Info);
                break;
        }

        var success = await RemoteServices.SubmitExecutableNameAsync(GameName, DistributionChoice);

        if (success)
        {
            ErrorReporter.ShowSuccess(Localization.Resources.submitNewGameWindow_SubmissionSucceeded, string.Empty);
            ShellCommands.ShellCommand12.Execute(null, null);
        }
        else
        {
            ErrorReporter.ShowError(Localization.Resources.submitNewGameWindow_SubmissionFailed, string.Empty);
        }

        IsSubmitting = false;
    }
}
