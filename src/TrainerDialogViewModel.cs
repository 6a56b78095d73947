/*
 * Backs a game detail view by copying the status flags, title id and Steam id from the game record
 * when it is constructed, wrapping the latest forum posts in an observable list, and starting the
 * cover image load in the background. The request texts read the first forum post, if there is
 * one, to show the option and update request counts. Commands open a forum thread inside the app,
 * open the website in the system browser, switch to the requests page, or show a more-options
 * popup after an online check and a login check. Opening a thread sets a flag that hides the video
 * until the thread view unloads.
 */
using App;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

public sealed partial class TrainerDialogViewModel : ViewModelBase
{
    /// <summary>
    /// Kept whole because the video id and the more-options popup read from it after construction.
    /// </summary>
    private readonly GameTitle gameData;
    private ObservableCollection<TrainerEntry2> trainers;
    private readonly ObservableCollection<ForumTopic> latestBoardPosts;
    private readonly int titleId;
    private int steamId;
    private GameLauncher? threadView;
    private bool isShowingThread;
    private readonly string gameTitle;
    private readonly bool isStatusOnHold;
    private readonly bool isStatusRetired;
    private readonly bool isStatusActive;
    private bool isVideoFullscreen;
    /// <summary>
    /// Starts as the session's enabled icon so the view has an image until LoadGameImage replaces
    /// it.
    /// </summary>
    private BitmapSource gameCover = SessionState.EnabledIcon;

    public TrainerDialogViewModel(TrainerListResponse trainerData,
        List<ForumTopic> latestPosts,
        GameTitle dataToCopy,
        ObservableCollection<TrainerEntry2> trainers)
    {
        gameData = dataToCopy;
        // Takes the title from the first trainer response, so the response must hold at least one
        // entry or this line throws.
        gameTitle = trainerData.TrainerResponses[0].Title;
        isStatusOnHold = dataToCopy.IsStatusOnHold;
        isStatusRetired = dataToCopy.IsStatusRetired;
        isStatusActive = dataToCopy.IsStatusActive;
        titleId = dataToCopy.Titleid;
        // Copies the posts into a new collection, so later changes to the caller's list are not
        // seen here.
        latestBoardPosts = new ObservableCollection<ForumTopic>(latestPosts);
        // The constructor does not wait for this call, so it returns before the cover loads and
        // the cover's property change is raised later.
        LoadGameImage(dataToCopy.Titleid);
        Trainers = trainers;
        // A missing Steam id becomes 0.
        SteamID = dataToCopy.SteamID.GetValueOrDefault();
    }

    public ObservableCollection<TrainerEntry2> Trainers
    {
        get
        {
            return trainers;
        }
        private set
        {
            trainers = value;
        }
    }

    public ObservableCollection<ForumTopic> LatestBoardPosts
    {
        get
        {
            return latestBoardPosts;
        }
    }

    public string RequestOptionsText
    {
        get
        {
            // With no posts a fixed text is returned; otherwise the first post's count is placed
            // between two resource strings.
            if (LatestBoardPosts.Count >= 1)
            {
                return $"{ResourceStringTable.GetString(105013586)}{LatestBoardPosts[0].RequestOptions}{ResourceStringTable.GetString(105045980)}";
            }

            return ResourceStringTable.GetString(105013615);
        }
    }

    public string RequestUpdateText
    {
        get
        {
            // Follows the same rule as RequestOptionsText, but shows the first post's update
            // request count.
            if (LatestBoardPosts.Count >= 1)
            {
                return $"{ResourceStringTable.GetString(105013386)}{LatestBoardPosts[0].FileUpdateRequests}{ResourceStringTable.GetString(105045980)}";
            }

            return ResourceStringTable.GetString(105013414);
        }
    }

    public int SteamID
    {
        get
        {
            return steamId;
        }
        private set
        {
            steamId = value;
        }
    }

    public RelayCommand2<ForumTopic> OpenThreadInBrowserCommand
    {
        get
        {
            return new RelayCommand2<ForumTopic>((param) =>
            {
                // The flag is set before the notification is raised, so bindings that re-read
                // state see HasVimeoVideo as false while the thread is shown.
                isShowingThread = true;
                OnPropertyChanged(ResourceStringTable.GetString(105013436));
                // The returned view is cast to FrameworkElement to hook Unloaded, which clears the
                // flag when the view leaves the tree.
                threadView = GameLauncher.ShowView(new ForumView(param.HeadId, titleId), string.Empty);
                ((FrameworkElement)threadView).Unloaded += WebView_Unloaded;
            },
            null);
        }
    }

    /// <summary>
    /// Detaches from whichever view threadView holds when it runs, then clears the flag and raises
    /// the same notification as opening.
    /// </summary>
    private void WebView_Unloaded(object sender, RoutedEventArgs e)
    {
        ((FrameworkElement)threadView).Unloaded -= WebView_Unloaded;
        isShowingThread = false;
        OnPropertyChanged(ResourceStringTable.GetString(105013436));
    }

    public BitmapSource GameCover
    {
        get
        {
            return gameCover;
        }

        private set
        {
            gameCover = value;
        }
    }

    public string GameTitle
    {
        get
        {
            return gameTitle;
        }
    }

    public bool IsStatusOnHold
    {
        get
        {
            return isStatusOnHold;
        }
    }

    public bool IsStatusRetired
    {
        get
        {
            return isStatusRetired;
        }
    }

    public bool IsStatusActive
    {
        get
        {
            return isStatusActive;
        }
    }

    public bool HasVimeoVideo
    {
        get
        {
            // True only when a video id exists and no forum thread is open.
            if (string.IsNullOrEmpty(gameData.VimeoID) == false)
            {
                return isShowingThread == false;
            }

            return false;
        }
    }

    public string VimeoVideo
    {
        get
        {
            // Builds the video address by placing the id between two resource strings.
            return ResourceStringTable.GetString(105013456) + gameData.VimeoID + ResourceStringTable.GetString(105014100);
        }
    }

    public bool IsVideoFullscreen
    {
        get
        {
            return isVideoFullscreen;
        }
        set
        {
            // Returns early when the value is unchanged, so no notification is raised.
            if (value == isVideoFullscreen)
            {
                return;
            }

            isVideoFullscreen = value;
            OnPropertyChanged(ResourceStringTable.GetString(105013885));
        }
    }

    public RelayCommand RequestNewPlatformCommand
    {
        get
        {
            return new RelayCommand(RequestNewPlatform, null);
        }
    }

    public RelayCommand RequestMoreOptionsCommand
    {
        get
        {
            return new RelayCommand((param) =>
            {
                // The checks run in order, offline first and then login; each shows a
                // single-button dialog and stops before the popup opens.
                if (UserSession.GetInstance().IsOnline() == false)
                {
                    ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(104996245), DialogChoice.Ok, null);
                    return;
                }

                if (UserSession.GetInstance().LoginRequired() == true)
                {
                    ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(105014991), DialogChoice.Ok, null);
                    return;
                }

                GameLauncher.ShowView(new WebModelPopularityViewModel(gameData), string.Empty);

            },
            null);
        }
    }

    public RelayCommand RequestTrainerUpdateCommand
    {
        get
        {
            return new RelayCommand(RequestTrainerUpdate, null);
        }
    }

    public RelayCommand BoostPriorityCommand
    {
        get
        {
            //Open the "MyRequests" Page
            return new RelayCommand((param) =>
            {
                // Switches the active view's page in place rather than opening a browser.
                ActiveViewLocator.GetViewDataContext().SelectedPage = AppPage.Requests;
            },
            null);
        }
    }

    public RelayCommand ShowMoreThreadsInBrowserCommand
    {
        get
        {
            return new RelayCommand((param) =>
            {
                try
                {
                    // UseShellExecute lets the operating system open the address with its default
                    // handler; any failure is reported by its message instead of being thrown.
                    Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(104996318) + titleId.ToString()) { UseShellExecute = true });
                }
                catch (System.Exception e)
                {
                    ErrorReporter.Report(e.Message, string.Empty);
                }
            },
            null);
        }
    }

    public RelayCommand OpenGameInWebsiteCommand
    {
        get
        {
            return new RelayCommand((param) =>
            {
                try
                {
                    // Builds the same address as ShowMoreThreadsInBrowserCommand, from one
                    // resource string and the title id.
                    Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(104996318) + titleId.ToString()) { UseShellExecute = true });
                }
                catch (System.Exception e)
                {
                    ErrorReporter.Report(e.Message, string.Empty);
                }
            },
            null);
        }
    }

    private void SetDialogGameTitle(RequestDialogViewModel viewModel)
    {
        viewModel.GameTitle = GameTitle;
    }

    /// <summary>Opens the request dialog for this game, to ask for a trainer on another store.</summary>
    private void RequestNewPlatform(object parameter)
    {
        var request = new RequestDialogViewModel();
        SetDialogGameTitle(request);
        GameLauncher.ShowView(new NewGameView(request), string.Empty);
    }

    /// <summary>Opens the request dialog for this game, to ask for an updated trainer.</summary>
    private void RequestTrainerUpdate(object parameter)
    {
        var request = new RequestDialogViewModel();
        SetDialogGameTitle(request);
        GameLauncher.ShowView(new NewGameView(request), string.Empty);
    }

    /// <summary>
    /// This method is async void, so callers cannot await it; when the load returns null the
    /// default icon stays.
    /// </summary>
    private async void LoadGameImage(int titleid)
    {
        BitmapSource? imageThatMightBeNull = await UserSession.LoadCoverAsync(titleid);
        if (imageThatMightBeNull != null)
        {
            GameCover = imageThatMightBeNull;

            // Raised by hand because the GameCover setter raises no notification.
            OnPropertyChanged(ResourceStringTable.GetString(105038874));
        }
    }
}

/// <summary>
/// The more-options popup: the game's name and how often its trainer was used, a button that opens
/// the game's page on the website, where more options are requested, and one that closes the popup.
/// </summary>
public sealed class WebModelPopularityViewModel : Border
{
    public WebModelPopularityViewModel(GameTitle game)
    {
        var open = new Button { Content = game.Name };
        open.Click += (_, _) =>
        {
            try
            {
                Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(104996318) + game.Titleid.ToString()) { UseShellExecute = true });
            }
            catch (System.Exception e)
            {
                ErrorReporter.Report(e.Message, string.Empty);
            }
        };
        var panel = new StackPanel();
        panel.Children.Add(new TextBlock { Text = game.Name });
        panel.Children.Add(new TextBlock { Text = game.TotalHits.ToString() });
        panel.Children.Add(open);
        panel.Children.Add(new Button { Content = "\u2715", Command = ApplicationCommands.Close });
        Child = panel;
    }
}
