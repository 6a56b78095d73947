/*
 * The trainers of a game title and each trainer's data: its catalogue entry (name, ids, stores,
 * process names) and the script entries of its trainer file, shown as its cheats, each with a
 * default hotkey counted up from the user's starting hotkey.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Input;
using App;

/// <summary>
/// The trainers of one game title: one per catalogue entry, each for its stores. Seed is the title
/// id, under which the user's store choice is saved.
/// </summary>
public sealed class TrainerProfile
{
	private readonly List<GameInfo> entries;

	public TrainerProfile(int seed, List<GameInfo> entries)
	{
		Seed = seed;
		this.entries = entries;
	}

	public int Seed { get; }

	public List<TrainerViewModel2> Trainers { get; } = new();

	/// <summary>Builds the trainers once; later calls keep them.</summary>
	public void BuildTrainers()
	{
		if (Trainers.Count > 0) return;
		foreach (GameInfo entry in entries)
		{
			Trainers.Add(new TrainerViewModel2(entry));
		}
	}

	/// <summary>The stores a catalogue entry's dist* flags name.</summary>
	internal static DistributionPlatform[] GetDistributions(GameInfo game)
	{
		var platforms = new List<DistributionPlatform>();
		if (game.DistSteam == true) platforms.Add(DistributionPlatform.Steam);
		if (game.DistGog == true) platforms.Add(DistributionPlatform.Gog);
		if (game.DistOrigin == true) platforms.Add(DistributionPlatform.EAPlay);
		if (game.DistUplay == true) platforms.Add(DistributionPlatform.UbisoftConnect);
		if (game.DistUplayPlus == true) platforms.Add(DistributionPlatform.UbisoftPlus);
		if (game.DistGamepass == true) platforms.Add(DistributionPlatform.XboxGamePass);
		if (game.DistEpic > 0) platforms.Add(DistributionPlatform.Epic);
		if (game.DistRockstar == true) platforms.Add(DistributionPlatform.RockstarLauncher);
		if (game.DistBethesda == true) platforms.Add(DistributionPlatform.Bethesda);
		if (game.DistWindows == true) platforms.Add(DistributionPlatform.WindowsStore);
		if (game.DistOculus == true) platforms.Add(DistributionPlatform.Oculus);
		return platforms.ToArray();
	}
}

/// <summary>
/// One trainer: a catalogue entry and the script entries of its trainer file, a JSON list of
/// ConfigData in the trainers folder under the entry's AioFileName. The first entry holds the
/// launch script; each entry is shown as a cheat.
/// </summary>
public sealed class TrainerViewModel2
{
	private readonly GameInfo game;
	private readonly string[] tags;

	public ConfigData primaryEntry;
	public ConfigData secondaryEntry;
	public bool hasPendingChanges;

	public TrainerViewModel2(GameInfo game)
	{
		this.game = game;
		Distributions = TrainerProfile.GetDistributions(game);
		tags = (game.VersionFileName ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		List<ConfigData> entries = ReadEntries(game.AioFileName);
		primaryEntry = entries.FirstOrDefault();
		foreach (ConfigData entry in entries)
		{
			KeyGesture hotkey = GetDefaultHotkey(UserSettings.AppSettings.DefaultStartingHotkey, Cheats.Count);
			Cheats.Add(new ToggleItem { Name = entry.Description, IsActive = entry.IsEnabled, IsVisible = !entry.IsHidden, IsAvailable = !entry.IsLocked, DefaultHotkey = hotkey, Hotkey = hotkey });
		}
	}

	/// <summary>
	/// The default hotkey of the cheat at index: the starting hotkey's key counted up by index, with
	/// its modifiers (NumPad1, NumPad2, ...). None where the count lands on a key that can't be a
	/// hotkey with those modifiers. A starting hotkey cleared in the key capture (Backspace stores
	/// Key.None) gives the cheats none, rather than Cancel, Back, Tab, Enter, ...
	/// </summary>
	internal static KeyGesture GetDefaultHotkey(KeyGesture start, int index)
	{
		if (start.Key == Key.None) return null;
		try
		{
			return new KeyGesture(start.Key + index, start.Modifiers);
		}
		catch (Exception ex) when (ex is NotSupportedException or InvalidEnumArgumentException)
		{
			return null;
		}
	}

	public string Name => game.Title;

	public DistributionPlatform[] Distributions { get; }

	public ObservableCollection<ToggleItem> Cheats { get; } = new();

	public ObservableCollection<FormField> EditorItems { get; } = new();

	/// <summary>The game title's id, under which a favourite trainer is kept.</summary>
	public int GetSeed() => game.TitleID;

	/// <summary>The game title's id.</summary>
	public int GetGameId() => game.TitleID;

	/// <summary>The executable names of the game's processes.</summary>
	public string[] GetTags() => tags;

	/// <summary>A trainer that runs outside the trainer manager, watched by its own key session.</summary>
	public bool IsHidden() => game.TmException == true;

	/// <summary>A trainer without listed options.</summary>
	public bool IsCompact() => (game.OptionCount ?? 0) == 0;

	private static List<ConfigData> ReadEntries(string fileName)
	{
		if (string.IsNullOrEmpty(fileName)) return new List<ConfigData>();
		string path = Path.Combine(SessionState.TertiaryEntry.GetPath(), fileName);
		if (!File.Exists(path)) return new List<ConfigData>();
		try
		{
			return JsonSerializer.Deserialize<List<ConfigData>>(File.ReadAllText(path)) ?? new List<ConfigData>();
		}
		catch (JsonException ex)
		{
			Logger.LogWarning(ex.Message);
			return new List<ConfigData>();
		}
	}
}
