/*
 * Backs a WPF screen with two lists, community game requests and a queue of trainers waiting to be
 * made, each shown through a CollectionViewSource that adds a search filter, a category filter and
 * a sort on top of an ObservableCollection. The constructor wires the views and then starts
 * LoadDataAsync without awaiting it, so both lists fill after construction returns. Search text is
 * split into terms as it is typed, but the views only re-filter when a search command runs, while
 * filter and sort indexes re-apply at once. Commands open request dialogs, launch a download link,
 * or confirm and send a boost request, then reload the lists when it succeeds.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace App;

public sealed class TrainersView : ViewModelBase
{
    internal BrowserPage libraryView;

    /// <summary>
    /// Both view sources must exist before LoadDataAsync runs, because it defers their refresh
    /// while the collections are filled.
    /// </summary>
    private readonly CollectionViewSource _requestsViewSource;
    private readonly CollectionViewSource _trainerQueueViewSource;

    /// <summary>
    /// Kept so the Unloaded handler can unsubscribe from the same dialog it was attached to.
    /// </summary>
    private NewGameView? _newGameView;
    private TrainerOptionView? _trainerOptionView;

    private ObservableCollection<GameFundingEntry> _titleIdRequests = new();

    private ObservableCollection<GameBoost> _trainerQueueItemViews = new();

    /// <summary>
    /// Null until the matching search text is first set; the filters read it only when that text is
    /// non-empty, so the null state is never dereferenced.
    /// </summary>
    private string[]? _searchTrainerTerms;
    private string[]? _searchTrainerQueueTerms;

    private string _searchByTrainer = string.Empty;
    private string _searchByTrainerQueue = string.Empty;

    private int _requestFilterIndex;
    private int _requestSortIndex;

    private int _trainerQueueFilterIndex;
    private int _trainerQueueSortIndex;

    /// <summary>
    /// Starts at the enum default, Visibility.Visible.
    /// </summary>
    private Visibility _cryptoKeyOrErrorWebView2Visibility;
    
    public TrainersView()
    {
        _requestsViewSource = new CollectionViewSource { Source = Requests };
        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105015945), ListSortDirection.Descending));
        _requestsViewSource.Filter += FilterRequests;
        
        _trainerQueueViewSource = new CollectionViewSource { Source = TrainerQueue };
        _trainerQueueViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105037097), ListSortDirection.Ascending));
        _trainerQueueViewSource.Filter += FilterTrainerQueue;
        // async void call: the constructor does not wait, and the collections are empty until the
        // first await completes.
        LoadDataAsync();
    }

    #region Requests
    public ICollectionView RequestsView => _requestsViewSource.View;

    public ICollectionView TrainerQueueView => _trainerQueueViewSource.View;

    public ObservableCollection<GameFundingEntry> Requests
    {
        get => _titleIdRequests;
        private set => _titleIdRequests = value;
    }

    public ObservableCollection<GameBoost> TrainerQueue
    {
        get => _trainerQueueItemViews;
        private set => _trainerQueueItemViews = value;
    }

    /// <summary>
    /// Removes the predicates so the view sources no longer call back into this instance.
    /// </summary>
    internal void DetachFilters()
    {
        _requestsViewSource.Filter -= FilterRequests;
        _trainerQueueViewSource.Filter -= FilterTrainerQueue;
    }

    public string SearchText
    {
        get => _searchByTrainer;
        set
        {
            if (value == _searchByTrainer)
                return;

            _searchByTrainer = value;
            // Example: "  dark  soul " becomes ["dark", "soul"]; text of only spaces gives an
            // empty array. The view is not refreshed here, only when StartSearchCommand runs.
            _searchTrainerTerms = value.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            OnPropertyChanged();
        }
    }

    public string SearchTrainerQueueText
    {
        get => _searchByTrainerQueue;
        set
        {
            if (value == _searchByTrainerQueue) 
                return;
            
            _searchByTrainerQueue = value;
            _searchTrainerQueueTerms = value.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            OnPropertyChanged();
        }
    }

    private void FilterRequests(object sender, FilterEventArgs args)
    {
        // Items of another type return without touching Accepted, so they keep its incoming value.
        if (args.Item is not GameFundingEntry request)
            return;
        
        if (SearchText.Length > 0)
            if (_searchTrainerTerms!.Any(term => !request.Name.Contains(term, StringComparison.OrdinalIgnoreCase)))
            {
                args.Accepted = false;
                return;
            }

        // Indexes 1 to 11 each test one store flag, index 10 accepting either of two flags; 0,
        // negative values and anything above 11 accept every item that passed the search.
        if (FilterByDistribution > 0)
            args.Accepted = FilterByDistribution switch
            {
                1 => request.IsBethesda,
                2 => request.IsCHChoice,
                3 => request.IsEaPlay,
                4 => request.IsEpic,
                5 => request.IsGamePass,
                6 => request.IsGog,
                7 => request.IsRetail,
                8 => request.IsRockstarLauncher,
                9 => request.IsSteam,
                10 => request.IsUbisoft || request.IsUbisoftPlus,
                11 => request.IsWindowsStore,
                _ => true
            };
        else
            args.Accepted = true;
    }

    private void FilterTrainerQueue(object sender, FilterEventArgs args)
    {
        if (args.Item is not GameBoost queue)
            return;

        if (SearchTrainerQueueText.Length > 0)
            if (_searchTrainerQueueTerms!.Any(term => !queue.Name.Contains(term, StringComparison.OrdinalIgnoreCase)))
            {
                args.Accepted = false;
                return;
            }

        // 1 and 2 split on IsBoosted, which LoadDataAsync sets for the boosted list; 3 and 4
        // compare Status with two resource strings exactly; any other index accepts all.
        if (FilterTrainerQueueIndex > 0)
            args.Accepted = FilterTrainerQueueIndex switch
            {
                1 => queue.IsBoosted,
                2 => !queue.IsBoosted,
                3 => queue.Status == ResourceStringTable.GetString(105015989),
                4 => queue.Status == ResourceStringTable.GetString(105016003),
                _ => true
            };
        else
            args.Accepted = true;
    }
    
    public int FilterByDistribution
    {
        get => _requestFilterIndex;
        set
        {
            if (value == _requestFilterIndex) return;

            _requestFilterIndex = value;
            // Unlike the search text, a new filter index is applied at once.
            RequestsView.Refresh();
            OnPropertyChanged();
        }
    }

    public int FilterTrainerQueueIndex
    {
        get => _trainerQueueFilterIndex;
        set
        {
            if (value == _trainerQueueFilterIndex)
                return;

            _trainerQueueFilterIndex = value;
            TrainerQueueView.Refresh();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Hidden while a dialog or confirmation is open and made visible again afterward. It has no
    /// equality check, so every set raises a change notification.
    /// </summary>
    public Visibility WebView2Visibility
    {
        get => _cryptoKeyOrErrorWebView2Visibility;
        set
        {
            _cryptoKeyOrErrorWebView2Visibility = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 0 and 1 sort on the first key descending or ascending, 2 and 3 on a second key, 4 and 5 on
    /// the key the queue uses. Any other value is stored but leaves the current sort in place.
    /// </summary>
    public int SortByIndex
    {
        get => _requestSortIndex;
        set
        {
            if (value == _requestSortIndex) return;

            _requestSortIndex = value;

            switch (value)
            {
                case 0:
                    // DeferRefresh makes Clear and Add cause one re-sort when the block ends
                    // instead of two.
                    using (_requestsViewSource.DeferRefresh())
                    {
                        _requestsViewSource.SortDescriptions.Clear();
                        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105015945), ListSortDirection.Descending));
                    }
                    break;
                case 1:
                    using (_requestsViewSource.DeferRefresh())
                    {
                        _requestsViewSource.SortDescriptions.Clear();
                        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105015945), ListSortDirection.Ascending));
                    }
                    break;
                case 2:
                    using (_requestsViewSource.DeferRefresh())
                    {
                        _requestsViewSource.SortDescriptions.Clear();
                        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105015842), ListSortDirection.Descending));
                    }
                    break;
                case 3:
                    using (_requestsViewSource.DeferRefresh())
                    {
                        _requestsViewSource.SortDescriptions.Clear();
                        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105015842), ListSortDirection.Ascending));
                    }
                    break;
                case 4:
                    using (_requestsViewSource.DeferRefresh())
                    {
                        _requestsViewSource.SortDescriptions.Clear();
                        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105037097), ListSortDirection.Ascending));
                    }
                    break;
                case 5:
                    using (_requestsViewSource.DeferRefresh())
                    {
                        _requestsViewSource.SortDescriptions.Clear();
                        _requestsViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105037097), ListSortDirection.Descending));
                    }
                    break;
            }

            OnPropertyChanged();
        }
    }

    /// <summary>
    /// 0 restores the constructor's ascending order; 1 reverses it; other values keep the current
    /// sort.
    /// </summary>
    public int SortTrainerQueueByIndex
    {
        get => _trainerQueueSortIndex;
        set
        {
            if (value == _trainerQueueSortIndex)
                return;
            _trainerQueueSortIndex = value;

            switch (value)
            {
                case 0:
                    using (_trainerQueueViewSource.DeferRefresh())
                    {
                        _trainerQueueViewSource.SortDescriptions.Clear();
                        _trainerQueueViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105037097), ListSortDirection.Ascending));
                    }
                    break;
                case 1:
                    using (_trainerQueueViewSource.DeferRefresh())
                    {
                        _trainerQueueViewSource.SortDescriptions.Clear();
                        _trainerQueueViewSource.SortDescriptions.Add(new SortDescription(ResourceStringTable.GetString(105037097), ListSortDirection.Descending));
                    }
                    break;
            }
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Each read of these command properties builds a new RelayCommand instance.
    /// </summary>
    public RelayCommand StartSearchCommand => new(_ => _requestsViewSource.View.Refresh());

    public RelayCommand StartTrainerQueueSearchCommand => new(_ => _trainerQueueViewSource.View.Refresh());

    public RelayCommand NewGameRequestCommand => new(_ =>
    {
        // The web view is hidden right after the dialog is created and shown again by the Unloaded
        // handler below.
        _newGameView = GameLauncher.ShowWindow<NewGameView>(string.Empty);
        WebView2Visibility = Visibility.Hidden;
        _newGameView.Unloaded += NewGameView_Unloaded;
    });

    private void NewGameView_Unloaded(object sender, RoutedEventArgs e)
    {
        WebView2Visibility = Visibility.Visible;
        // Unsubscribing stops a later unload from running this handler twice.
        _newGameView!.Unloaded -= NewGameView_Unloaded;
    }

    public RelayCommand NewTrainerOptionRequestCommand => new(_ =>
    {
        _trainerOptionView = GameLauncher.ShowWindow<TrainerOptionView>(string.Empty);
        WebView2Visibility = Visibility.Hidden;
        _trainerOptionView.Unloaded += TrainerOptionView_Unloaded;
    });

    private void TrainerOptionView_Unloaded(object sender, RoutedEventArgs e)
    {
        WebView2Visibility = Visibility.Visible;
        _trainerOptionView!.Unloaded -= TrainerOptionView_Unloaded;
    }

    /// <summary>Opens the credit dialog for a request row; it funds that request.</summary>
    public RelayCommand2<GameFundingEntry> FundRequestCommand => new(entry =>
    {
        if (entry is null)
            return;

        ShowDialog(new CreditRequestView { DataContext = new CreditRequestViewModel { requestId = entry.RequestId, fundingEntry = entry } }, entry.Name);
    });

    public RelayCommand NewSavegameRequestCommand => new(_ => ShowDialog(new SavegameSubmissionView { DataContext = new SavegameSubmissionViewModel() }, "Submit a savegame"));

    /// <summary>
    /// Shows a view in a MessageWindow2 over the main window: its Cancel (ShellCommand13) and a
    /// successful submission (ShellCommand12) close it. The view is the window's own content, as
    /// MessageWindow2 has no template here with the PART_MainBorder that SetContentElement needs.
    /// </summary>
    private static void ShowDialog(FrameworkElement view, string title)
    {
        var window = new MessageWindow2 { Title = title, Content = view, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
        window.ShowDialog();
    }

    public RelayCommand DownloadCosmosCommand => new(_ =>
    {
        try
        {
            // UseShellExecute is needed so the URL goes to the default handler rather than being
            // started as an executable.
            _ = Process.Start(new ProcessStartInfo(@"https://github.com/release-publisher/Bethesda-Cosmos-Releases/releases/latest")
            {
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            // Any failure to start the process is reported by its message only.
            ErrorReporter.Create(ex.Message, string.Empty);
        }
    });

    public RelayCommand2<GameBoost> BoostTrainerCommand => new(async item =>
    {
        // A null parameter ends the command without showing anything.
        if (item is null)
            return;

        WebView2Visibility = Visibility.Hidden;
        DialogChoice? result = await ConverterLoaders.TryGetValueAsync($"Boost by {item.BoostRC}{Environment.NewLine}{item.Name}{Environment.NewLine}PS5 users boost on BCR{Environment.NewLine}You must submit a crypto key during checkout",
            DialogChoice.Cancel | DialogChoice.Yes, null);
        // Restored before the result is checked, so it comes back even when the user cancels.
        WebView2Visibility = Visibility.Visible;

        // Only Yes sends the request; Cancel or a null result ends the command.
        if (result == DialogChoice.Yes)
        {
            // Each expected status gets its own message; any other code falls to the default
            // branch, which includes the numeric status.
            HttpStatusCode statusCode = await Extensions.StartTrainerBoostRequestAsync(item.Titleidref);

            switch (statusCode)
            {
                case HttpStatusCode.PaymentRequired:
                    ErrorReporter.Create($"Got Back HTTP 402 Payment Required{Environment.NewLine}{item.Name}", string.Empty);
                    break;
                case HttpStatusCode.Unauthorized:
                    ErrorReporter.Create($"Got Back HTTP 401 Unauthorized{Environment.NewLine}{item.Name}{Environment.NewLine}Open Options and Save changes", string.Empty);
                    break;
                case HttpStatusCode.Unused:
                    ErrorReporter.Create($"Got Back HTTP 306 for{Environment.NewLine}{item.Name}{Environment.NewLine}Wait an hour and try again", string.Empty);
                    break;
                case HttpStatusCode.OK:
                    // Started without awaiting, so the message below can show before the lists are
                    // reloaded.
                    LoadDataAsync();
                    ErrorReporter.Create($"Get Back HTTP 200 for{Environment.NewLine}{item.Name}", string.Empty);
                    break;
                default:
                    ErrorReporter.Create($"Got Back HTTP 401 Unauthorized{Environment.NewLine}{item.Name}{Environment.NewLine}HTTP Status Code: {statusCode}", string.Empty);
                    break;
            }
        }
    });

    /// <summary>
    /// Loads requests first, then the queue; each step can stop early, and what remains on screen
    /// depends on where it stops.
    /// </summary>
    internal async void LoadDataAsync()
    {
        RequestBatch? cachedTitleIdRequests = await Extensions.GetCachedTitleIdRequestsAsync();

        // On a null or empty batch it reports and returns before clearing, so the old requests
        // stay listed and the queue is not reloaded.
        if (cachedTitleIdRequests == null || cachedTitleIdRequests.Requests.Count == 0)
        {
            ErrorReporter.Create(ResourceStringTable.GetString(105016109), string.Empty);
            return;
        }

        Requests.Clear();

        // Adds are grouped so the view filters and sorts once at the end rather than once per
        // item.
        using (_requestsViewSource.DeferRefresh())
            foreach (GameFundingEntry request in cachedTitleIdRequests.Requests)
                Requests.Add(request);

        (BoostLists? availableTrainerQueue, HttpStatusCode getTrainerQueuesStatusCode) = await Extensions.GetTrainerQueueAsync();
        // Cleared before the status check, so a failed fetch leaves the queue empty rather than
        // stale.
        TrainerQueue.Clear();

        if (getTrainerQueuesStatusCode != HttpStatusCode.OK)
        {
            ErrorReporter.Create(ResourceStringTable.GetString(105016140), ResourceStringTable.GetString(105053002));
            return;
        }
        
        // With an OK status and no body, the queue stays empty and no error is reported.
        if(availableTrainerQueue is null)
            return;
        
        using (_trainerQueueViewSource.DeferRefresh())
        {
            // Boosted entries are flagged here so filter indexes 1 and 2 can tell them apart;
            // eligible entries keep whatever IsBoosted value they arrived with. The order in which
            // they are added does not decide the display order, since the view's sort does.
            foreach (GameBoost view in availableTrainerQueue.Boosted)
            {
                view.IsBoosted = true;
                TrainerQueue.Add(view);
            }

            foreach (GameBoost view in availableTrainerQueue.EligibleForBoost)
                TrainerQueue.Add(view);
        }
    }
    #endregion
}
