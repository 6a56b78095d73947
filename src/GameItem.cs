/*
 * Wraps one installed game for a bound games list and turns its store and product id into actions.
 * The store setting picks both the platform value shown in bindings and how the launch link and
 * catalogue lookup read ProductId. Reading Cover while no image is stored returns a shared
 * placeholder and starts RetrieveCover, which first fills in TitleId from the shared catalogue and
 * then loads the banner. The trainer command needs that positive TitleId, while hiding needs only
 * ProductId and updates both the saved ignore list and the shared game cache.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;
using App;

internal sealed class GameItem : ViewModelBase
{
    /// <summary>
    /// Raw store id: a number for some stores and free text for others, so each consumer parses it
    /// per store and treats a failed parse as "not available".
    /// </summary>
    public string ProductId;
    private string _gameName;
    /// <summary>
    /// Catalogue id of the game; null or zero means it is not yet resolved, and RetrieveCover may
    /// set it later.
    /// </summary>
    private int? _titleID;
    private DistributionPlatform _distribution;

    /// <summary>
    /// Store this item came from; the setter also keeps DistributionBindable in step, and a store
    /// with no case leaves that value unchanged.
    /// </summary>
    public DistributionPlatform Distribution
    {
        get { return _distribution; }
        set
        {
            switch (value)
            {
                case DistributionPlatform.Steam:
                    DistributionBindable = DistributionPlatform.Steam;
                    break;
                case DistributionPlatform.Gog:
                    DistributionBindable = DistributionPlatform.Gog;
                    break;
                case DistributionPlatform.EAPlay:
                    DistributionBindable = DistributionPlatform.EAPlay;
                    break;
                case DistributionPlatform.UbisoftConnect:
                    DistributionBindable = DistributionPlatform.UbisoftConnect;
                    break;
                case DistributionPlatform.XboxGamePass:
                    DistributionBindable = DistributionPlatform.XboxGamePass;
                    break;
                case DistributionPlatform.Epic:
                    DistributionBindable = DistributionPlatform.Epic;
                    break;
            }

            if (value == _distribution)
                return;

            _distribution = value;
        }
    }

    /// <summary>
    /// Platform value used by bindings, set only through the Distribution setter.
    /// </summary>
    public DistributionPlatform DistributionBindable { get; private set; }

    private bool _isVisible = true;
    private BitmapSource _cover;
    private string _launchUri;

    
    #region Properties

    public string GameName
    {
        get { return _gameName; }
        set { _gameName = value; }
    }

    public int? TitleId
    {
        get { return _titleID; }
        set { _titleID = value; }
    }

    public BitmapSource Cover
    {
        get
        {
            // A stored cover ends the work; otherwise each read starts another lookup and shows
            // the placeholder until RetrieveCover sets Cover and raises the change.
            if (_cover != null) return _cover;

            RetrieveCover();

            return SessionState.EnabledIcon;
        }
        private set { _cover = value; }
    }

    


    public string LaunchUri
    {
        get
        {
            // A value set from outside wins over the link built from Distribution and ProductId.
            if (_launchUri != null) return _launchUri;

            switch (Distribution)
            {
                case DistributionPlatform.Steam:
                    if (!int.TryParse(ProductId, out var steamID))
                        return null;

                    return $"steam://rungameid/{steamID}";
                case DistributionPlatform.Gog:
                    // These stores get no launch link here, so launching them always reports an
                    // error unless LaunchUri was set.
                    return null;
                case DistributionPlatform.EAPlay:
                    if (!string.IsNullOrEmpty(ProductId))
                        return $"origin://launchgame/{ProductId}";

                    return null;
                case DistributionPlatform.UbisoftConnect:
                    if (!int.TryParse(ProductId, out var ubisoftID))
                        return null;

                    return $"uplay://launch/{ubisoftID}/0";
                case DistributionPlatform.Epic:
                    if (!string.IsNullOrEmpty(ProductId))
                        return $"com.epicgames.launcher://apps/{ProductId}?action=launch&silent=true";

                    return null;
                case DistributionPlatform.XboxGamePass:
                    return null;
            }

            return null;
        }
        set { _launchUri = value; }
    }

    public bool IsVisible
    {
        get { return _isVisible; }
        set
        {
            if (value == _isVisible)
                return;

            _isVisible = value;
            // Raised only on a real change, so the list can drop the hidden entry.
            OnPropertyChanged(ResourceStringTable.GetString(105052940));

        }
    }

    #endregion
    
    #region Overrides

    /// <summary>
    /// Two items are the same game when both the product id and the store match, whatever their
    /// names or title ids.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is GameItem other))
        {
            return false;
        }

        return other.ProductId == ProductId && Distribution == other.Distribution;
    }

    public override int GetHashCode()
    {
        // A null ProductId hashes like an empty one, so equal items always hash alike.
        return (ProductId ?? string.Empty).GetHashCode() ^ Distribution.GetHashCode();
    }
    
    #endregion

    #region Commands

    /// <summary>
    /// Each read builds a new command object, so holding one reference gives no shared state.
    /// </summary>
    public RelayCommand LaunchGameCommand
    {
        get { return new RelayCommand(LaunchGame, null); }
    }

    public RelayCommand OpenTrainerCommand
    {
        get { return new RelayCommand(OpenTrainer, null); }
    }

    public RelayCommand OpenTrainerAndGameCommand
    {
        // Launch runs before the trainer; a failed launch shows its error but does not stop the
        // trainer step.
        get { return new RelayCommand(a => { LaunchGameCommand.Execute(a); OpenTrainerCommand.Execute(a); }, null); }
    }

    public RelayCommand HideGameCommand
    {
        // Hiding needs a ProductId, because that id is what gets stored in the ignore list.
        get { return new RelayCommand(HideGame, (a) => !string.IsNullOrEmpty(ProductId)); }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Asks for confirmation, then records the id so the game stays hidden, takes it out of view
    /// and the shared cache, and confirms with a second dialog.
    /// </summary>
    private async void HideGame(object arg)
    {
        var question = await ConverterLoaders.TryGetGuidValueAsync(ClassIdentifiers.GuidThird, ResourceStringTable.GetString(105052365) + GameName + ResourceStringTable.GetString(105052398),
            DialogChoice.Yes | DialogChoice.No, null);
        // Only an explicit No cancels; any other answer goes on to hide the game.
        if (question == DialogChoice.No)
        {
            return;
        }


        // The check keeps the ignore list free of duplicate ids when the same game is hidden
        // twice.
        if(!UserSettings.AppSettings.IgnoredInstalledGames.Contains(this.ProductId))
            UserSettings.AppSettings.IgnoredInstalledGames.Add(this.ProductId);

        IsVisible = false;
        // The cache is shared with other code that locks the same syncRoot, so removal happens
        // under that lock.
        lock (PollingCache.syncRoot)
            PollingCache.KnownGames.Remove(this);

        
        await ConverterLoaders.TryGetGuidValueAsync(ClassIdentifiers.GuidFourth, ResourceStringTable.GetString(105045021) + GameName + ResourceStringTable.GetString(105052196),
            DialogChoice.Ok, null);
    }

    private void LaunchGame(object arg)
    {

        try
        {
            // Throwing here sends a missing link through the same catch and error dialog as a
            // failed start.
            if (string.IsNullOrEmpty(LaunchUri))
                throw new Exception(ResourceStringTable.GetString(105052956));

            // Shell execution is what lets the system hand the store link to the launcher
            // registered for it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = LaunchUri, UseShellExecute = true });

            // The call is not awaited, so the launch returns without waiting for it.
            ProgressTracker.IncrementLastEntryAsync();

        }
        catch (Exception ex)
        {
            ErrorReporter.ShowError(ex.Message, ResourceStringTable.GetString(105053002));
        }
    }

    private void OpenTrainer(object obj)
    {
        // Both checks are needed: with a null TitleId the comparison "<= 0" is false, so HasValue
        // alone catches that case.
        if (!this.TitleId.HasValue || this.TitleId <= 0)
        {
            ErrorReporter.ShowError(ResourceStringTable.GetString(105053025), ResourceStringTable.GetString(105053002));
            return;
        }

        // A favourite trainer for this title is preferred and goes through the favourite download
        // command instead of a fresh start.
        TrainerEntry foundclass = UserSettings.AppSettings.FavoriteTrainers.FirstOrDefault(x => x.GameID == this.TitleId);
        if (foundclass != null)
        {
            ActiveViewLocator.GetViewDataContext().DownloadFavoriteTrainerCommand.Execute(foundclass);
            return;
        }

        // Each store maps to the platform list passed to StartTrainerAsync; one store passes two
        // platforms, and a store with no branch does nothing.
        if (Distribution == DistributionPlatform.Steam)
            ActiveViewLocator.GetViewDataContext().StartTrainerAsync(this.TitleId.Value, null, new DistributionPlatform[] { DistributionPlatform.Steam }, true);
        else if (Distribution == DistributionPlatform.Gog)
            ActiveViewLocator.GetViewDataContext().StartTrainerAsync(this.TitleId.Value, null, new DistributionPlatform[] { DistributionPlatform.Gog }, true);
        else if (Distribution == DistributionPlatform.EAPlay)
            ActiveViewLocator.GetViewDataContext().StartTrainerAsync(this.TitleId.Value, null, new DistributionPlatform[] { DistributionPlatform.EAPlay }, true);
        else if (Distribution == DistributionPlatform.UbisoftConnect)
            ActiveViewLocator.GetViewDataContext().StartTrainerAsync(this.TitleId.Value, null, new DistributionPlatform[] { DistributionPlatform.UbisoftConnect, DistributionPlatform.UbisoftPlus }, true);
        else if (Distribution == DistributionPlatform.XboxGamePass)
            ActiveViewLocator.GetViewDataContext().StartTrainerAsync(this.TitleId.Value, null, new DistributionPlatform[] { DistributionPlatform.XboxGamePass }, true);
        else if (Distribution == DistributionPlatform.Epic)
            ActiveViewLocator.GetViewDataContext().StartTrainerAsync(this.TitleId.Value, null, new DistributionPlatform[] { DistributionPlatform.Epic }, true);
        return;
    }

    /// <summary>
    /// Resolves TitleId by matching ProductId against the catalogue field for this store, then
    /// loads the banner; it returns early when the id cannot be parsed or nothing matches.
    /// </summary>
    private async void RetrieveCover()
    {
        if (!TitleId.HasValue || TitleId <= 0)
        {
            if(Distribution == DistributionPlatform.Steam)
            {
                if (!int.TryParse(ProductId, out int parsedValue))
                    return;
                // First catalogue entry with this store id wins; no match leaves TitleId null and
                // ends the method below.
                var game = SessionState.AllGamesList.FirstOrDefault(t => t.SteamID == parsedValue);
                TitleId = game is null ? null : game.Titleid;
            }
            else if (Distribution == DistributionPlatform.Gog)
            {
                if (!int.TryParse(ProductId, out int parsedValue))
                    return;
                var game = SessionState.AllGamesList.FirstOrDefault(t => t.GogID == parsedValue);
                TitleId = game is null ? null : game.Titleid;
            }
            else if (Distribution == DistributionPlatform.EAPlay)
            {
                // These stores compare the id as text, so no parse step can fail.
                var game = SessionState.AllGamesList.FirstOrDefault(t => t.Eaplayid == ProductId);
                TitleId = game is null ? null : game.Titleid;
            }
            else if (Distribution == DistributionPlatform.UbisoftConnect)
            {
                if (!int.TryParse(ProductId, out int parsedValue))
                    return;
                var game = SessionState.AllGamesList.FirstOrDefault(t => t.Ubisoftid == parsedValue);
                TitleId = game is null ? null : game.Titleid;
            }
            else if (Distribution == DistributionPlatform.XboxGamePass)
            {
                var game = SessionState.AllGamesList.FirstOrDefault(t => t.GamepassID == ProductId);
                TitleId = game is null ? null : game.Titleid;
            }
            else if (Distribution == DistributionPlatform.Epic)
            {
                var game = SessionState.AllGamesList.FirstOrDefault(t => t.Epicid == ProductId);
                TitleId = game is null ? null : game.Titleid;
            }
        }

        // Checked again because the lookup above may have found nothing.
        if (!TitleId.HasValue || TitleId <= 0)
        {
            return;
        }


        BitmapSource BitmapSourceCover = await UserSession.GetBanner(TitleId.Value);

        // A null banner leaves the placeholder, and the next read of Cover tries again.
        if (BitmapSourceCover is not null)
        {
            Cover = BitmapSourceCover;
            OnPropertyChanged(ResourceStringTable.GetString(105052267));

        }
         
    }

    #endregion

}
