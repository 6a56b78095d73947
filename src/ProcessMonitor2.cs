/*
 * Watches process starts through a WMI event query and, when a known launcher starts a process,
 * identifies the game and offers to launch a tool for it. The static constructor builds the
 * watcher once; Start2 must be called before events arrive, and Stop ends them. Events arrive off
 * the UI thread, so each one is copied into a StartEventData and run on the WPF dispatcher. There,
 * HandleStartAsync checks the parent, reads the executable's details, looks the game up and shows
 * a prompt. PromptChoice either launches the tool or adds the game to the ignore list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;

using App;

internal static class ProcessMonitor2
{
	/// <summary>
	/// Stays null if the query cannot be built; every use goes through ?., so monitoring then
	/// silently does nothing.
	/// </summary>
	private static readonly ManagementEventWatcher watcher = null;

	/// <summary>
	/// Parent names, compared case-insensitively; only children of these processes are considered.
	/// </summary>
	private static readonly HashSet<string> launcherProcessNames = new HashSet<string>(new string[4]
	{
		ResourceStringTable.GetString(105009869),
		ResourceStringTable.GetString(105009891),
		ResourceStringTable.GetString(105009907),
		ResourceStringTable.GetString(105009677)
	}, StringComparer.InvariantCultureIgnoreCase);

	/// <summary>
	/// Child names matched against Process.ProcessName; these never lead to a prompt.
	/// </summary>
	private static readonly HashSet<string> excludedProcessNames = new HashSet<string>(new string[4]
	{
		ResourceStringTable.GetString(105009705),
		ResourceStringTable.GetString(105009733),
		ResourceStringTable.GetString(105009753),
		ResourceStringTable.GetString(105009773)
	}, StringComparer.InvariantCultureIgnoreCase);

	static ProcessMonitor2()
	{
		// Any failure here leaves watcher null instead of failing type initialization.
		try
		{
			watcher = new ManagementEventWatcher(new WqlEventQuery(ResourceStringTable.GetString(105008522)));
			watcher.EventArrived += OnProcessStarted;
		}
		catch
		{
		}
	}

	public static void Start2()
	{
		try
		{
			watcher?.Start();
		}
		catch (ManagementException ex)
		{
			// Start failures are logged, not rethrown, so the app keeps running without
			// monitoring.
			SessionState.LogInfo(ResourceStringTable.GetString(105008566) + ex.Message);
		}
	}

	private static void OnProcessStarted(object sender, EventArrivedEventArgs e)
	{
		// Zero means not found; an event lacking a process id or a name is dropped below.
		var data = new StartEventData();
		data.ParentProcessId = 0;
		data.ProcessId = 0;
		var text = string.Empty;
		foreach (PropertyData property in e.NewEvent.Properties)
		{
			if (property.Name == ResourceStringTable.GetString(105008608))
			{
				if (property.Value is uint processId)
				{
					data.ProcessId = (int)processId;
				}
			}
			if (property.Name == ResourceStringTable.GetString(105008624))
			{
				if (property.Value is string name)
				{
					text = name;
				}
			}
			if (property.Name == ResourceStringTable.GetString(105008390))
			{
				if (property.Value is uint parentProcessId)
				{
					data.ParentProcessId = (int)parentProcessId;
				}
			}
		}
		if (data.ProcessId != 0 && !string.IsNullOrEmpty(text))
		{
			// The dispatcher moves the work onto the UI thread, which the view lookups and the
			// prompt need. The name only serves as a presence check.
			Application.Current.Dispatcher.InvokeAsync(new Func<Task>(data.HandleStartAsync));
		}
	}

	public static void Stop()
	{
		watcher?.Stop();
	}

	internal static string FindProcessName(int processId)
	{
		// Walks a Toolhelp snapshot of all processes to map an id to its executable name. It
		// returns empty when there is no snapshot, no first entry or no match.
		nint snapshot = NativeMethods2.CreateToolhelp32Snapshot(NativeMethods2.SnapshotFlags.Process, 0);
		if (HandleUtilities.IsInvalid(snapshot))
		{
			return string.Empty;
		}
		var entry = new NativeMethods2.ProcessEntry32
		{
			Size = Marshal.SizeOf(typeof(NativeMethods2.ProcessEntry32))
		};
		if (!NativeMethods2.Process32First(snapshot, ref entry))
		{
			return string.Empty;
		}
		var text = string.Empty;
		do
		{
			if (entry.ProcessId == processId)
			{
				text = entry.ExeFile;
				break;
			}
		}
		while (NativeMethods2.Process32Next(snapshot, ref entry));

		HandleUtilities.Release(snapshot);
		return text;
	}

	private sealed class PromptChoice
	{
		/// <summary>
		/// Item1 is passed to LaunchTrainerAsync; Item2 is the game id checked against and stored
		/// in the ignore list.
		/// </summary>
		public (int, int) selection;

		/// <summary>
		/// Accepting starts the launch without awaiting it. Declining adds the game id at most
		/// once, so repeated refusals store no duplicates. Always returns true.
		/// </summary>
		internal bool ApplyChoice(bool accepted)
		{
			if (accepted)
			{
				_ = ActiveViewLocator.GetViewDataContext().LaunchTrainerAsync(selection.Item1, null, true);
			}
			else if (!UserSettings.AppSettings.ProcessWatcherIgnoreList.Contains(selection.Item2))
			{
				UserSettings.AppSettings.ProcessWatcherIgnoreList.Add(selection.Item2);
			}
			return true;
		}
	}

	private sealed class StartEventData
	{
		public int ParentProcessId;
		public int ProcessId;

		internal async Task HandleStartAsync()
		{
			try
			{
				var choice = new PromptChoice();
				// A parent that has already exited yields an empty name and stops handling here.
				if (!launcherProcessNames.Contains(FindProcessName(ParentProcessId)))
				{
					return;
				}
				// Opening with query and read rights also acts as an access check; failing to open
				// ends the handling.
				nint handle = NativeMethods2.OpenProcess(NativeMethods2.ProcessAccessRights.QueryInformation | NativeMethods2.ProcessAccessRights.VmRead, false, ProcessId);
				if (handle == IntPtr.Zero)
				{
					return;
				}
				Process process = Process.GetProcessById(ProcessId);
				if (excludedProcessNames.Contains(process.ProcessName))
				{
					NativeMethods2.CloseHandle(handle);
					return;
				}
				if (process.MainModule == null)
				{
					return;
				}
				// The handle is needed only while the header details are read, so it is closed
				// straight after.
				var headers = new ResponseHeaders(handle, process.MainModule.FileName);
				NativeMethods2.CloseHandle(handle);
				choice.selection = default((int, int));
				// Identifiers are tried in a fixed order, and only the first one present is sent
				// with its key. If none exist, the selection stays (0, 0) and the check below
				// stops.
				if (headers.HasVersion())
				{
					choice.selection = await QueryAsync(ResourceStringTable.GetString(105009959), headers.Version.ToString());
				}
				else if (headers.HasSubtype())
				{
					choice.selection = await QueryAsync(ResourceStringTable.GetString(105009969), headers.Subtype);
				}
				else if (headers.HasToken())
				{
					choice.selection = await QueryAsync(ResourceStringTable.GetString(105009986), headers.Token);
				}
				else if (headers.HasText())
				{
					choice.selection = await QueryAsync(ResourceStringTable.GetString(105010002), headers.Text);
				}
				else if (headers.HasPayload())
				{
					choice.selection = await QueryAsync(ResourceStringTable.GetString(105010019), headers.Payload);
				}
				else if (headers.HasLabel())
				{
					choice.selection = await QueryAsync(ResourceStringTable.GetString(105010034), headers.Label);
				}
				if (choice.selection.Item1 <= 0)
				{
					return;
				}
				// No prompt is shown for the game already running in the tool, nor for a game the
				// user chose to ignore.
				if (ActiveViewLocator.GetViewDataContext()?.ActiveTrainer != null && ActiveViewLocator.GetViewDataContext().ActiveTrainer.Trainer.GetGameId() == choice.selection.Item2)
				{
					return;
				}
				if (UserSettings.AppSettings.ProcessWatcherIgnoreList.Contains(choice.selection.Item2))
				{
					return;
				}
				ErrorReporter.ShowPrompt(string.Concat(ResourceStringTable.GetString(105010046), process.ProcessName, ResourceStringTable.GetString(105009815)), new Func<bool, bool>(choice.ApplyChoice), ResourceStringTable.GetString(105053002));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Passes the key and value to a method invoked from the embedded resources and casts its
		/// result to the id pair.
		/// </summary>
		private static Task<(int, int)> QueryAsync(string key, string value)
		{
			object[] args = new object[2];
			args[0] = key;
			args[1] = value;
			return (Task<(int, int)>)EmbeddedResources.Instance().Invoke(EmbeddedResources.GetResourceStream(), "0(AB#p@n4A", args);
		}
	}
}
