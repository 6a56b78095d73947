/*
 * Chooses which store edition of one game to show entries for, then navigates to a dialog listing
 * only the entries for that edition. The constructor copies the game's data out of the list
 * response and the title, starts loading the cover, and restores whether a saved choice exists.
 * ChooseDistribution is the entry point. It tries a saved choice, then an inferred one, then a
 * single available platform, and otherwise sets NoCompatibleTrainer when no platform is present.
 * Every automatic path ends in ExecutePickDistributionCommand, which filters the entries, saves or
 * clears the remembered choice, and navigates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using App;

#pragma warning disable IDE0060

/// <summary>
/// Bindable state for the edition-choice screen. The Has* flags are computed from the entries on
/// every read rather than cached, so they always match mTrainerResponses.
/// </summary>
public sealed class GameTrainerViewModel : ViewModelBase
{
    /// <summary>
    /// Entries from the list response, shared by the Has* flags, TryDetermineDistribution and the
    /// filters in ExecutePickDistributionCommand.
    /// </summary>
    private readonly List<GameInfo> mTrainerResponses;
    private readonly GameTitle mGameId;
    private readonly TrainerListResponse mDistribution;
    private readonly List<ForumTopic> mTopics;
    private readonly string mGameTitle;
    private readonly bool mIsStatusOnHold;
    private readonly bool mIsStatusRetired;
    private readonly bool mIsStatusActive;
    private readonly int mTitleId;
    private readonly bool mIsFree;
    private bool mNoCompatibleTrainer;
    private bool mRememberChoice;
    /// <summary>
    /// Shows the session's icon until DownloadCover replaces it with a loaded cover.
    /// </summary>
    private BitmapSource mGameCover = SessionState.EnabledIcon;

    public GameTrainerViewModel(TrainerListResponse distribution, List<ForumTopic> topics, GameTitle gameId)
    {
        mTopics = topics;
        mDistribution = distribution;
        mGameId = gameId;
        mTrainerResponses = distribution.TrainerResponses;
        // The title comes from the first entry, so the response must hold at least one entry; an
        // empty list makes the List indexer throw here.
        mGameTitle = distribution.TrainerResponses[0].Title;
        mIsStatusOnHold = gameId.IsStatusOnHold;
        mIsStatusRetired = gameId.IsStatusRetired;
        mIsStatusActive = gameId.IsStatusActive;
        mTitleId = gameId.Titleid;
        // A null IsFree counts as not free.
        mIsFree = gameId.IsFree == true;
        // Fire-and-forget: the constructor returns before the cover arrives, and GameCover updates
        // later.
        DownloadCover(gameId.Titleid);
        // The checkbox starts ticked only when a choice for this title id is already stored, so an
        // earlier saved choice stays visible.
        RememberChoice = UserSettings.AppSettings.TrainerListDistributionChoice.ContainsKey(mTitleId);
    }

    public BitmapSource GameCover
    {
        get => mGameCover;
        // Private setter with no notification; DownloadCover raises the change itself.
        private set => mGameCover = value;
    }

    /// <summary>
    /// async void, so the constructor cannot await this call and it does not observe exceptions. A
    /// null result keeps the default icon and raises no change.
    /// </summary>
    private async void DownloadCover(int titleId)
    {
        var cover = await UserSession.LoadCoverAsync(titleId);
        if (cover != null)
        {
            GameCover = cover;
            OnPropertyChanged(nameof(GameCover));
        }
    }

    public bool NoCompatibleTrainer
    {
        get => mNoCompatibleTrainer;
        set
        {
            if (value == mNoCompatibleTrainer)
            {
                return;
            }

            mNoCompatibleTrainer = value;
            OnPropertyChanged();
        }
    }

    public string GameTitle => mGameTitle;

    public bool IsStatusOnHold => mIsStatusOnHold;

    public bool IsStatusRetired => mIsStatusRetired;

    public bool IsStatusActive => mIsStatusActive;

    #region RememberChoice

    /// <summary>
    /// Read in ExecutePickDistributionCommand at pick time to decide whether the picked platform is
    /// stored for this title or any stored choice is removed.
    /// </summary>
    public bool RememberChoice
    {
        get => mRememberChoice;
        set
        {
            if (value == mRememberChoice)
            {
                return;
            }

            mRememberChoice = value;
            OnPropertyChanged();
        }
    }

    #endregion

    #region HasDists

    public bool HasSteam => mTrainerResponses.Any(static be => be.DistSteam == true);

    /// <summary>
    /// Epic is a nullable number rather than a flag; null and zero both count as absent.
    /// </summary>
    public bool HasEpic => mTrainerResponses.Any(static be => be.DistEpic > 0);

    /// <summary>
    /// Both Ubisoft flags map to one platform button, matching the shared Ubisoft case in
    /// ExecutePickDistributionCommand.
    /// </summary>
    public bool HasUplay => mTrainerResponses.Any(static be => be.DistUplay == true || be.DistUplayPlus == true);

    /// <summary>
    /// Windows-store entries are grouped with Game Pass, as in the XboxGamePass filter.
    /// </summary>
    public bool HasGamepass => mTrainerResponses.Any(static be => be.DistGamepass == true || be.DistWindows == true);

    public bool HasGOG => mTrainerResponses.Any(static be => be.DistGog == true);

    public bool HasEAPlay => mTrainerResponses.Any(static be => be.DistOrigin == true);

    public bool HasBethesda => mTrainerResponses.Any(static be => be.DistBethesda == true);

    public bool HasRockstar => mTrainerResponses.Any(static be => be.DistRockstar == true);

    public bool HasRetail => mTrainerResponses.Any(static be => be.DistDigital == true);

    #endregion

    /// <summary>
    /// The first matching branch wins. Holding Left Ctrl skips the saved choice and the inference,
    /// so the user can pick again; the single-platform branches below still apply. For example,
    /// with Ctrl held and only Steam entries, Steam is picked anyway.
    /// </summary>
    public async void ChooseDistribution()
    {
        if (!Keyboard.IsKeyDown(Key.LeftCtrl) &&
            UserSettings.AppSettings.TrainerListDistributionChoice.TryGetValue(mTitleId, out var mDist))
        {
            // A saved choice is used even if no current entry matches it; the filter then yields
            // an empty list.
            PickDistributionCommand.Execute(mDist);
        }
        else if (!Keyboard.IsKeyDown(Key.LeftCtrl) && TryDetermineDistribution(out var x) &&
                 x != DistributionPlatform.None)
        {
            PickDistributionCommand.Execute(x);
        }
        else if (
            HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && !HasRockstar && !HasUplay &&
            !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.Steam);
        }
        else if (!HasSteam && HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && !HasRockstar &&
                 !HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.Bethesda);
        }
        else if (!HasSteam && !HasBethesda && HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && !HasRockstar &&
                 !HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.EAPlay);
        }
        else if (!HasSteam && !HasBethesda && !HasEAPlay && HasEpic && !HasGamepass && !HasGOG && !HasRockstar &&
                 !HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.Epic);
        }
        else if (!HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && HasGamepass && !HasGOG && !HasRockstar &&
                 !HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.XboxGamePass);
        }
        else if (!HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && HasGOG && !HasRockstar &&
                 !HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.Gog);
        }
        else if (!HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && HasRockstar &&
                 !HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.RockstarLauncher);
        }
        else if (!HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && !HasRockstar &&
                 HasUplay && !HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.UbisoftConnect);
        }
        else if (!HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && !HasRockstar &&
                 !HasUplay && HasRetail)
        {
            PickDistributionCommand.Execute(DistributionPlatform.Retail);
        }
        else if (
            !HasSteam && !HasBethesda && !HasEAPlay && !HasEpic && !HasGamepass && !HasGOG && !HasRockstar &&
            !HasUplay && !HasRetail)
        {
            NoCompatibleTrainer = true;
        }
    }

    /// <summary>
    /// Each read builds a new command object around ExecutePickDistributionCommand, with no
    /// can-execute check.
    /// </summary>
    public RelayCommand2<DistributionPlatform> PickDistributionCommand =>
        new(ExecutePickDistributionCommand, null);

    /// <summary>
    /// Returns true with a platform only when all entries agree on every flag. With one entry, it
    /// returns true even if no flag matched, leaving client as None.
    /// </summary>
    internal bool TryDetermineDistribution(out DistributionPlatform client)
    {
        client = DistributionPlatform.None;
        // A single entry takes the first flag in this order: Steam, Bethesda, EAPlay, Epic, Game
        // Pass, GOG, Rockstar, Ubisoft, Retail.
        if (mTrainerResponses.Count == 1)
        {
            if (HasSteam)
            {
                client = DistributionPlatform.Steam;
            }
            else if (HasBethesda)
            {
                client = DistributionPlatform.Bethesda;
            }
            else if (HasEAPlay)
            {
                client = DistributionPlatform.EAPlay;
            }
            else if (HasEpic)
            {
                client = DistributionPlatform.Epic;
            }
            else if (HasGamepass)
            {
                client = DistributionPlatform.XboxGamePass;
            }
            else if (HasGOG)
            {
                client = DistributionPlatform.Gog;
            }
            else if (HasRockstar)
            {
                client = DistributionPlatform.RockstarLauncher;
            }
            else if (HasUplay)
            {
                client = DistributionPlatform.UbisoftConnect;
            }
            else if (HasRetail)
            {
                client = DistributionPlatform.Retail;
            }

            return true;
        }
        // Each later entry is compared with the first, flag by flag. Any disagreement returns
        // false. When flags agree, a later flag in this sequence overwrites client, so the last
        // set flag wins. For example, if every entry has Steam and GOG set, client ends as Gog.
        var firstResponse = mTrainerResponses[0];
        for (var i = 1; i < mTrainerResponses.Count; i++)
        {
            // Steam is compared as a raw nullable, so null and false differ here. The other flags
            // go through GetValueOrDefault, so null equals false for them.
            if (firstResponse.DistSteam != mTrainerResponses[i].DistSteam)
            {
                return false;
            }

            if (firstResponse.DistSteam == true)
            {
                client = DistributionPlatform.Steam;
            }

            if (firstResponse.DistEpic.GetValueOrDefault() != mTrainerResponses[i].DistEpic.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistEpic > 0)
            {
                client = DistributionPlatform.Epic;
            }

            if (firstResponse.DistUplay.GetValueOrDefault() != mTrainerResponses[i].DistUplay.GetValueOrDefault())
            {
                return false;
            }

            // The plain Ubisoft flag also yields UbisoftPlus; both Ubisoft values share one filter
            // later.
            if (firstResponse.DistUplay == true)
            {
                client = DistributionPlatform.UbisoftPlus;
            }

            if (firstResponse.DistUplayPlus.GetValueOrDefault() != mTrainerResponses[i].DistUplayPlus.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistUplayPlus == true)
            {
                client = DistributionPlatform.UbisoftPlus;
            }

            if (firstResponse.DistGamepass.GetValueOrDefault() != mTrainerResponses[i].DistGamepass.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistGamepass == true)
            {
                client = DistributionPlatform.XboxGamePass;
            }

            if (firstResponse.DistGog.GetValueOrDefault() != mTrainerResponses[i].DistGog.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistGog == true)
            {
                client = DistributionPlatform.Gog;
            }

            if (firstResponse.DistOrigin.GetValueOrDefault() != mTrainerResponses[i].DistOrigin.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistOrigin == true)
            {
                client = DistributionPlatform.EAPlay;
            }

            if (firstResponse.DistBethesda.GetValueOrDefault() != mTrainerResponses[i].DistBethesda.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistBethesda == true)
            {
                client = DistributionPlatform.Bethesda;
            }

            if (firstResponse.DistRockstar.GetValueOrDefault() != mTrainerResponses[i].DistRockstar.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistRockstar == true)
            {
                client = DistributionPlatform.RockstarLauncher;
            }

            if (firstResponse.DistDigital.GetValueOrDefault() != mTrainerResponses[i].DistDigital.GetValueOrDefault())
            {
                return false;
            }

            if (firstResponse.DistDigital == true)
            {
                client = DistributionPlatform.Retail;
            }
        }

        // Also reached when there is only one entry... this line is reached only when there are
        // two or more entries that agree on every compared flag; if none of those flags is set,
        // client stays None and true is still returned.
        return true;
    }

    public RelayCommand OpenGameInWebsiteCommand => new(ExecuteOpenGameInWebsiteCommand, null);

    private void ExecutePickDistributionCommand(DistributionPlatform client)
    {
        // A new collection is built for each pick and handed to the dialog view model. A platform
        // with no case here, such as None, produces an empty list.
        ObservableCollection<TrainerEntry2> distributions = new();
        switch (client)
        {
            case DistributionPlatform.Steam:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistSteam == true))
                {
                    // Each entry is wrapped with this title's id and free status so the dialog can
                    // use them.
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.Bethesda:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistBethesda == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.EAPlay:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistOrigin == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.Epic:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistEpic > 0))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.Gog:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistGog == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.RockstarLauncher:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistRockstar == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.UbisoftConnect:
            case DistributionPlatform.UbisoftPlus:
                foreach (var trainer in
                         mTrainerResponses.Where(static be => be.DistUplay == true || be.DistUplayPlus == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.XboxGamePass:
                foreach (var trainer in
                         mTrainerResponses.Where(static be => be.DistGamepass == true || be.DistWindows == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;

            case DistributionPlatform.Retail:
                foreach (var trainer in mTrainerResponses.Where(static be => be.DistDigital == true))
                {
                    distributions.Add(new TrainerEntry2(trainer, mTitleId, mIsFree));
                }

                break;
        }

        // Runs after filtering and before navigating, so the stored choice is updated even when
        // the filtered list is empty.
        if (RememberChoice)
        {
            UserSettings.AppSettings.TrainerListDistributionChoice[mTitleId] = client;
        }
        else if (UserSettings.AppSettings.TrainerListDistributionChoice.ContainsKey(mTitleId))
        {
            // Unticking the box removes an earlier saved choice, so later visits ask again or
            // infer.
            _ = UserSettings.AppSettings.TrainerListDistributionChoice.Remove(mTitleId);
        }

        // Passes the full response and topics along with the filtered entries, so the dialog also
        // has the unfiltered data.
        ActiveViewLocator.GetViewDataContext().Navigate(
            new TrainerDialogView(new TrainerDialogViewModel(mDistribution, mTopics, mGameId, distributions)));
    }

    /// <summary>
    /// The parameter is unused; the page address is built only from the title id.
    /// </summary>
    private void ExecuteOpenGameInWebsiteCommand(object p)
    {
        try
        {
            // UseShellExecute makes the system's default handler open the address, not a new
            // executable process.
            _ = Process.Start(new ProcessStartInfo("https://www.aldarix.com/cheats/" + mTitleId.ToString())
            { UseShellExecute = true });
        }
        catch (Exception e)
        {
            // The exception message becomes the error title, with an empty body.
            var title = e.Message;
            var message = string.Empty;
            ErrorReporter.Show(title, message);
        }
    }
}
