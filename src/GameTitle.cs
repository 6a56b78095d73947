/*
 * Wraps one catalogue title that is filled from JSON and shown through bindings. Read-only
 * properties turn the raw fields into display values: status flags, relative-age strings, a
 * formatted download count and a fixed-order platform list. Cover getters return a placeholder at
 * once and start a background load that caches the image in a private field. Command properties
 * wrap the tracking toggle, shortcut, information view and recent-list removal. The tracking
 * toggle refreshes the shared collection views of the active content context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using App;

public sealed class GameTitle : ViewModelBase
{
	[JsonPropertyName("titleid")]
	public int Titleid { get; set; }

	[JsonPropertyName("name")]
	public string Name { get; set; }

	[JsonPropertyName("addedDate")]
	public DateTime AddedDate { get; set; }

	[JsonPropertyName("steamID")]
	public int? SteamID { get; set; }

	[JsonPropertyName("gogID")]
	public int? GogID { get; set; }

	[JsonPropertyName("activestatus")]
	public int? ActiveStatus { get; set; }

	[JsonPropertyName("ubisoftid")]
	public int? Ubisoftid { get; set; }

	[JsonPropertyName("gamepassID")]
	public string GamepassID { get; set; }

	[JsonPropertyName("eaplayid")]
	public string Eaplayid { get; set; }

	[JsonPropertyName("epicid")]
	public string Epicid { get; set; }

	[JsonPropertyName("datetime_created")]
	public DateTime? DatetimeCreated { get; set; }

	[JsonPropertyName("theDate")]
	public DateTime TheDate { get; set; }

	[JsonPropertyName("datetime_modified")]
	public DateTime? DatetimeModified { get; set; }

	[JsonPropertyName("distRockstar")]
	public bool? DistRockstar { get; set; }

	[JsonPropertyName("distUplayPlus")]
	public bool? DistUplayPlus { get; set; }

	[JsonPropertyName("distGamepass")]
	public bool? DistGamepass { get; set; }

	[JsonPropertyName("distEpic")]
	public int? DistEpic { get; set; }

	[JsonPropertyName("distBethesda")]
	public bool? DistBethesda { get; set; }

	[JsonPropertyName("distWindows")]
	public bool? DistWindows { get; set; }

	[JsonPropertyName("distUplay")]
	public bool? DistUplay { get; set; }

	[JsonPropertyName("distSteam")]
	public bool? DistSteam { get; set; }

	[JsonPropertyName("distOrigin")]
	public bool? DistOrigin { get; set; }

	[JsonPropertyName("distOculus")]
	public bool? DistOculus { get; set; }

	[JsonPropertyName("distGog")]
	public bool? DistGog { get; set; }

	[JsonPropertyName("distDigital")]
	public bool? DistDigital { get; set; }

	[JsonPropertyName("vrsupport")]
	public bool? Vrsupport { get; set; }

	[JsonPropertyName("TotalHits")]
	public int TotalHits { get; set; }

	[JsonPropertyName("isTracked")]
	public bool? IsTracked { get; set; }

	[JsonPropertyName("free_title")]
	public bool? IsFree { get; set; }

	[JsonPropertyName("vimeoID")]
	public string? VimeoID { get; set; }

	[JsonPropertyName("isNotPurchaseAble")]
	public bool? IsNotPurchaseAble { get; set; }

	[JsonPropertyName("isBought")]
	public bool? IsBought { get; set; }

	/// <summary>
	/// While the cached field is null, every read starts another LoadCover without awaiting it and
	/// returns SessionState.EnabledIcon. Once a load stores an image, later reads return the cached
	/// image.
	/// </summary>
	[JsonIgnore]
	public BitmapSource? GameCover
	{
		get
		{
			if (this.gameCover != null)
			{
				return this.gameCover;
			}
			this.LoadCover(false);
			return SessionState.EnabledIcon;
		}
		private set
		{
			this.gameCover = value;
		}
	}

	/// <summary>
	/// Works like GameCover but caches separately, so the small and large images load and cache
	/// independently.
	/// </summary>
	[JsonIgnore]
	public BitmapSource? BigGameCover
	{
		get
		{
			if (this.bigGameCover != null)
			{
				return this.bigGameCover;
			}
			this.LoadCover(true);
			return SessionState.EnabledIcon;
		}
		private set
		{
			this.bigGameCover = value;
		}
	}

	/// <summary>
	/// True only when IsTracked is exactly true; both null and false give false.
	/// </summary>
	public bool IsTrackedBindable
	{
		get
		{
			bool key = true;
			bool? isTracked = this.IsTracked;
			return key == isTracked.GetValueOrDefault() & isTracked != null;
		}
	}

	/// <summary>
	/// ActiveStatus maps 2 to on hold, 0 to retired and 1 to active; null or any other value makes
	/// all three status flags false.
	/// </summary>
	public bool IsStatusOnHold
	{
		get
		{
			int? activeStatus = this.ActiveStatus;
			if (!(activeStatus.GetValueOrDefault() == 2 & activeStatus != null))
			{
				return false;
			}
			return true;
		}
	}

	public bool IsStatusRetired
	{
		get
		{
			int? activeStatus = this.ActiveStatus;
			if (!(activeStatus.GetValueOrDefault() == 0 & activeStatus != null))
			{
				return false;
			}
			return true;
		}
	}

	public bool IsStatusActive
	{
		get
		{
			int? activeStatus = this.ActiveStatus;
			if (!(activeStatus.GetValueOrDefault() == 1 & activeStatus != null))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Each read builds a new RelayCommand with no can-execute predicate, so the command is always
	/// enabled.
	/// </summary>
	public RelayCommand ChangeTrackTitle
	{
		get
		{
			return new RelayCommand(new Action<object>(this.ToggleTrackedState), null);
		}
	}

	/// <summary>
	/// For the large cover, it first tries urw when SteamID is set and above zero. If that yields
	/// nothing, or for the small cover, it falls back to LoadCoverAsync with Titleid. A null result leaves the
	/// cache empty, so the next getter read tries again.
	/// </summary>
	private async void LoadCover(bool bigCover)
	{
		BitmapSource? bitmapImageData = null;
		if (bigCover)
		{
			int? steamId = this.SteamID;
			if (steamId.GetValueOrDefault() > 0 & steamId != null)
			{
				steamId = this.SteamID;
				bitmapImageData = await UserSession.urw(steamId.Value);
			}
		}
		if (bitmapImageData == null)
		{
			bitmapImageData = await UserSession.LoadCoverAsync(this.Titleid);
		}
		if (bitmapImageData != null)
		{
			if (bigCover)
			{
				this.BigGameCover = bitmapImageData;
				this.OnPropertyChanged(ResourceStringTable.GetString(105038855));
			}
			else
			{
				this.GameCover = bitmapImageData;
				this.OnPropertyChanged(ResourceStringTable.GetString(105038874));
			}
		}
	}

	/// <summary>
	/// The local flag changes only when the awaited call returns true. The result must be a
	/// Task&lt;bool&gt;, or the cast throws.
	/// </summary>
	private async void ToggleTrackedState(object param)
	{
		object[] args = new object[] { this.Titleid };
		if (!await (Task<bool>)EmbeddedResources.Instance().akjb(EmbeddedResources.GetResourceStream(), ";=X/Gp@n4K", args))
		{
			return;
		}
		// Flips true and false; a null IsTracked stays null.
		this.IsTracked = this.IsTracked != null ? new bool?(!this.IsTracked.GetValueOrDefault()) : null;
		this.OnPropertyChanged(ResourceStringTable.GetString(105039087));
		// Each refresh is skipped when no content context is active. All four views are refreshed
		// because tracking can change which items each one shows.
		ActiveViewLocator.GetContentContext()?.TrackedCollectionView.Refresh();
		ActiveViewLocator.GetContentContext()?.AllCollectionView.Refresh();
		ActiveViewLocator.GetContentContext()?.RecentCollectionView.Refresh();
		ActiveViewLocator.GetContentContext()?.PurchasedCollectionView.Refresh();
	}

	[JsonIgnore]
	public DateTime LastUpdated
	{
		get
		{
			return this.TheDate;
		}
	}

	[JsonIgnore]
	public DateTime AddedOn
	{
		get
		{
			return this.AddedDate;
		}
	}

	[JsonIgnore]
	public string LastAddedString
	{
		get
		{
			// A future AddedDate gives negative ticks, which are clamped to zero and show the
			// zero-day string. The elapsed ticks become a DateTime counted from year 1, so Year
			// minus 1 gives whole elapsed years. For example, 10 days stays in year 1 and shows
			// "10" plus a suffix, while 400 days reaches year 2 and shows 1 year.
			TimeSpan timeSpan = DateTime.Now.Subtract(this.AddedDate);
			DateTime dateTime = new(timeSpan.Ticks >= 0L ? timeSpan.Ticks : 0L, DateTimeKind.Local);
			TimeSpan timeSpan2 = TimeSpan.FromTicks(dateTime.Ticks);
			string result;
			if (dateTime.Year <= 1)
			{
				if (timeSpan2.Days == 0)
				{
					result = ResourceStringTable.GetString(105038902);
				}
				else
				{
					result = string.Concat(new string[]
					{
						timeSpan2.Days.ToString(),
						ResourceStringTable.GetString(105038890)
					});
				}
			}
			else
			{
				result = string.Concat(new string[]
				{
					ResourceStringTable.GetString(105038914),
					(dateTime.Year - 1).ToString(),
					ResourceStringTable.GetString(105038922)
				});
			}
			return result;
		}
	}

	[JsonIgnore]
	public string LastModified
	{
		get
		{
			// Prefers DatetimeModified and falls back to TheDate. If TheDate is unset, it uses the
			// current time, so the elapsed span is zero and the zero-day string is shown.
			DateTime dateTime = this.DatetimeModified ?? ((this.TheDate == default(DateTime)) ? DateTime.Now : this.TheDate);
			TimeSpan timeSpan = DateTime.Now.Subtract(dateTime);
			DateTime dateTime2 = new(timeSpan.Ticks >= 0L ? timeSpan.Ticks : 0L, DateTimeKind.Local);
			TimeSpan timeSpan2 = TimeSpan.FromTicks(dateTime2.Ticks);
			string result;
			if (dateTime2.Year <= 1)
			{
				if (timeSpan2.Days == 0)
				{
					result = ResourceStringTable.GetString(105038902);
				}
				else
				{
					result = string.Concat(new string[]
					{
						timeSpan2.Days.ToString(),
						ResourceStringTable.GetString(105038890)
					});
				}
			}
			else
			{
				result = string.Concat(new string[]
				{
					ResourceStringTable.GetString(105038914),
					(dateTime2.Year - 1).ToString(),
					ResourceStringTable.GetString(105038922)
				});
			}
			return result;
		}
	}

	[JsonIgnore]
	public string DownloadCount
	{
		get
		{
			string result;
			// TotalHits is formatted with a table format string; the fallback applies only if that
			// call yields null.
			if ((result = this.TotalHits.ToString(ResourceStringTable.GetString(105038934))) == null)
			{
				result = ResourceStringTable.GetString(105038943);
			}
			return result;
		}
	}

	/// <summary>
	/// Platforms are added in a fixed order, and a null flag never matches. DistEpic is an int, so
	/// Epic counts only when it is above zero.
	/// </summary>
	[JsonIgnore]
	public DistributionPlatform[] Distributions
	{
		get
		{
			List<DistributionPlatform> list = new List<DistributionPlatform>();
			if (this.DistSteam == true)
			{
				list.Add(DistributionPlatform.Steam);
			}
			if (this.DistUplay == true)
			{
				list.Add(DistributionPlatform.UbisoftConnect);
			}
			if (this.DistUplayPlus == true)
			{
				list.Add(DistributionPlatform.UbisoftPlus);
			}
			if (this.DistEpic > 0)
			{
				list.Add(DistributionPlatform.Epic);
			}
			if (this.DistGog == true)
			{
				list.Add(DistributionPlatform.Gog);
			}
			if (this.DistRockstar == true)
			{
				list.Add(DistributionPlatform.RockstarLauncher);
			}
			if (this.DistBethesda == true)
			{
				list.Add(DistributionPlatform.Bethesda);
			}
			if (this.DistWindows == true)
			{
				list.Add(DistributionPlatform.WindowsStore);
			}
			if (this.DistGamepass == true)
			{
				list.Add(DistributionPlatform.XboxGamePass);
			}
			if (this.DistOculus == true)
			{
				list.Add(DistributionPlatform.Oculus);
			}
			return list.ToArray();
		}
	}

	[JsonIgnore]
	public RelayCommand CreateDesktopShortcutCommand
	{
		get
		{
			return new RelayCommand(new Action<object>(this.CreateDesktopShortcut), null);
		}
	}

	/// <summary>
	/// Passes Name and a table string followed by Titleid to DesktopReportWriter.WriteReport.
	/// </summary>
	private void CreateDesktopShortcut(object param)
	{
		DesktopReportWriter.WriteReport(this.Name, ResourceStringTable.GetString(105038953) + this.Titleid.ToString());
	}

	[JsonIgnore]
	public RelayCommand ViewGameInformationCommand
	{
		get
		{
			// The predicate disables the command when SteamID is null, which keeps the non-null
			// assertion in ViewGameInformation from throwing.
			return new RelayCommand(new Action<object>(this.ViewGameInformation), new Predicate<object>(this.CanViewGameInformation));
		}
	}

	private void ViewGameInformation(object param)
	{
		GameLauncher.ShowView(new AsyncLoadingPanel(this.SteamID!.Value), string.Empty);
	}

	private bool CanViewGameInformation(object param)
	{
		return this.SteamID != null;
	}

	[JsonIgnore]
	public RelayCommand RemoveFromRecentTrainerListCommand
	{
		get
		{
			return new RelayCommand(new Action<object>(this.RemoveFromRecentTrainerList), null);
		}
	}

	private void RemoveFromRecentTrainerList(object param)
	{
		// SingleOrDefault expects at most one recent entry per title. If two entries share the
		// GameId, it throws instead of removing either, and with no match nothing changes.
		GameProfile profile = UserSettings.AppSettings.RecentGames.SingleOrDefault(this.MatchesTitle);
		if (profile != null)
		{
			UserSettings.AppSettings.RecentGames.Remove(profile);
		}
	}

	private bool MatchesTitle(GameProfile o)
	{
		GameProfile profile = o;
		int tempId = profile.GameId;
		return tempId == this.Titleid;
	}

	/// <summary>
	/// Only code in the same assembly can set it; its value comes from the internal setter, not
	/// from JSON.
	/// </summary>
	[JsonIgnore]
	public int Position
	{
		get
		{
			return this.position;
		}
		internal set
		{
			this.position = value;
		}
	}

	private BitmapSource? gameCover;

	private BitmapSource? bigGameCover;

	private int position;

	/// <summary>The catalogue's title with this id; else one made from the id and the name given.</summary>
	internal static GameTitle Find(int titleId, string name)
	{
		return SessionState.AllGamesList.FirstOrDefault(title => title.Titleid == titleId) ?? new GameTitle { Titleid = titleId, Name = name };
	}
}
