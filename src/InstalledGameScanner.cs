/*
 * Lists installed games from two sources: manifest files found recursively under a common
 * application data folder, and subkeys of a local-machine registry key that point to an XML file.
 * Both sources produce GameItem entries marked EAPlay. The file source turns each file name into a
 * product ID, while the registry source joins IDs read from XML nodes. A registry entry that
 * throws is skipped and does not end the scan. The launcher folder (InstalledGameScanner2) and the
 * cache that both scanners feed (PollingCache) stand at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using App;
using Microsoft.Win32;

internal static partial class InstalledGameScanner
{
	private static readonly Regex trailingNumberRegex = TrailingNumberRegex();

	public static List<GameItem> ScanInstalledGames()
	{
		List<GameItem> list = new List<GameItem>();
		string text = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceStringTable.GetString(105052681), ResourceStringTable.GetString(105052698)));
		ScanManifestFiles(text, UserSettings.AppSettings.IgnoredInstalledGames, list);
		using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(ResourceStringTable.GetString(105052730)))
		{
			if (registryKey != null)
			{
				string[] subKeyNames = registryKey.GetSubKeyNames();
				foreach (string text4 in subKeyNames)
				{
					try
					{
						using (RegistryKey registryKey2 = registryKey.OpenSubKey(text4))
						{
							// Only subkeys whose value contains the marker string are read, and a
							// missing value counts as empty.
							if ((registryKey2.GetValue(ResourceStringTable.GetString(105052796))?.ToString() ?? string.Empty).Contains(ResourceStringTable.GetString(105051542)))
							{
								string text5 = registryKey2.GetValue(ResourceStringTable.GetString(105051556))?.ToString() ?? string.Empty;
								// With no location value, the combine yields just the file name,
								// which File.Exists then resolves against the current directory.
								string path = Path.Combine(registryKey2.GetValue(ResourceStringTable.GetString(105051600))?.ToString()?.Replace(ResourceStringTable.GetString(105051592), string.Empty) ?? string.Empty, ResourceStringTable.GetString(105051626));
								string text7 = string.Empty;
								if (!File.Exists(path))
								{
									continue;
								}
								XmlDocument xmlDocument = new XmlDocument();
								xmlDocument.Load(path);
								XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(ResourceStringTable.GetString(105051406));
								foreach (object item2 in elementsByTagName)
								{
									// The fallback list lets a null result pass through the inner
									// loop with no IDs added.
									XmlNodeList xmlNodeList = ((XmlNode)item2).SelectNodes(ResourceStringTable.GetString(105051423)) ?? new EmptyNodeList();
									foreach (XmlNode item3 in xmlNodeList)
									{
										// Each node's text is appended twice, once with each
										// separator.
										text7 = text7 + item3.InnerText + ResourceStringTable.GetString(105053796);
										text7 = text7 + item3.InnerText + ResourceStringTable.GetString(105051439);
									}
								}
								// Removes every trailing comma from the joined text.
								text7 = text7.TrimEnd(',');
								// Entries without a display name are dropped, even when IDs were
								// found.
								if (!string.IsNullOrEmpty(text5))
								{
									GameItem item4 = new GameItem
									{
										GameName = text5,
										ProductId = text7,
										Distribution = DistributionPlatform.EAPlay
									};
									list.Add(item4);
								}
							}
						}
					}
					catch
					{
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// The manifest-file source: every manifest under the folder whose name ends in digits becomes
	/// an EAPlay game named after its folder, unless its product ID is in the ignored list.
	/// </summary>
	internal static void ScanManifestFiles(string text, List<string> ignored, List<GameItem> list)
	{
		if (Directory.Exists(text))
		{
			string[] files = Directory.GetFiles(text, ResourceStringTable.GetString(105052713), SearchOption.AllDirectories);
			foreach (string text2 in files)
			{
				string text3 = Path.GetFileNameWithoutExtension(text2);
				if (text3.StartsWith(ResourceStringTable.GetString(105052681)))
				{
					continue;
				}
				// The lazy prefix is followed by trailing digits, so "game123" splits into "game"
				// and "123". A name without trailing digits is skipped.
				Match match = trailingNumberRegex.Match(text3);
				if (!match.Success || match.Groups.Count < 3)
				{
					continue;
				}
				// The product ID is the prefix, then a separator string, then the digits. This
				// same ID is the key checked against the ignore list.
				text3 = match.Groups[1].Value + ResourceStringTable.GetString(105039753) + match.Groups[2].Value;
				if (ignored.Contains(text3))
				{
					continue;
				}
				GameItem item = new GameItem
				{
					GameName = new FileInfo(text2).Directory.Name,
					ProductId = text3,
					Distribution = DistributionPlatform.EAPlay
				};
				list.Add(item);
			}
		}
	}

	[GeneratedRegex("^(.*?)(\\d+)$", RegexOptions.Compiled | RegexOptions.Singleline)]
	private static partial Regex TrailingNumberRegex();

	/// <summary>
	/// An always-empty list: its Count is 0, its enumerator is empty, and every index returns null.
	/// </summary>
	private sealed class EmptyNodeList : XmlNodeList
	{
		public override int Count
		{
			get
			{
				return 0;
			}
		}

		public override IEnumerator GetEnumerator()
		{
			return Array.Empty<XmlNode>().GetEnumerator();
		}

		public override XmlNode Item(int index)
		{
			return null;
		}
	}
}

/// <summary>
/// The launcher's install folder, as GameSourceOne reads it from the registry; the savegame backup
/// looks for the game's settings under it. Null while the launcher is not installed.
/// </summary>
internal static class InstalledGameScanner2
{
	public static DirectoryInfo InstallDirectory
	{
		get
		{
			// GameSourceOne fills the location on its first call and retries while it is empty.
			if (string.IsNullOrEmpty(GameSourceOne.ubisoftInstallLocation))
			{
				GameSourceOne.GetUbisoftInstalledGameLocationsOnDisk();
			}
			return string.IsNullOrEmpty(GameSourceOne.ubisoftInstallLocation) ? null : new DirectoryInfo(GameSourceOne.ubisoftInstallLocation);
		}
	}
}

/// <summary>
/// The installed games found by the two scanners, polled in the background while the
/// ScanInstalledGames setting is on. Readers and writers lock syncRoot.
/// </summary>
internal static class PollingCache
{
	internal static readonly object syncRoot = new object();

	internal static readonly List<GameItem> KnownGames = new List<GameItem>();

	private static readonly TimeSpan pollInterval = TimeSpan.FromMinutes(5);

	public static async void StartPolling()
	{
		while (UserSettings.AppSettings.ScanInstalledGames)
		{
			try
			{
				List<GameItem> found = await Task.Run(() =>
				{
					List<GameItem> games = InstalledGameScanner.ScanInstalledGames();
					games.AddRange(GameSourceOne.GetUbisoftInstalledGameLocationsOnDisk());
					return games;
				});
				lock (syncRoot)
				{
					KnownGames.Clear();
					KnownGames.AddRange(found);
				}
			}
			catch (Exception ex)
			{
				SessionState.LogError(ex.Message);
			}
			await Task.Delay(pollInterval);
		}
	}
}
