/*
 * Lists the running processes with their window titles, executable paths and icons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

public static partial class ProcessScanner
{
    public static void RefreshProcesses(ItemCollection4<ProcessInfo> list)
    {
        ProcessScanner.FillProcesses(list);
    }

    /// <summary>
    /// The list is built on a worker thread and passed to __na5df200a800cdd1d0008a925 after the
    /// await, so the bound collection is not changed during the scan. Being async void, it cannot
    /// be awaited by the caller.
    /// </summary>
    public static async void RefreshProcessesAsync(ItemCollection4<ProcessInfo> processes)
    {
        List<ProcessInfo> items = new List<ProcessInfo>();
        await Task.Run(() => ProcessScanner.FillProcesses(items));
        processes.__na5df200a800cdd1d0008a925(items);
    }

    /// <summary>
    /// Clears the list, then adds one entry per process except this one, largest private memory
    /// first, and logs the elapsed milliseconds.
    /// </summary>
    private static unsafe void FillProcesses(IList<ProcessInfo> list)
    {
        App.Logger.LogNone(ResourceStringTable.GetString(105111225));
        list.Clear();
        List<Process> processes = Process.GetProcesses().OrderByDescending(p => p.PrivateMemorySize64).ToList();
        Process current = Process.GetCurrentProcess();
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        // One 1024-char stack buffer is reused for every process.
        char* buffer = stackalloc char[1024];
        foreach (Process process in processes)
        {
            if (process.Id != current.Id)
            {
                Bitmap bitmap = new Bitmap(1, 1);
                string text = string.Empty;
                try
                {
                    nint handle = NativeMethods2.OpenProcess(NativeMethods2.ProcessAccessRights.SpecificRightsAll, false, process.Id);
                    // When HandleUtilities.IsInvalid returns true for the handle, the process gets no
                    // entry at all.
                    if (HandleUtilities.IsInvalid(handle))
                    {
                        continue;
                    }
                    // The size is reset on every pass because the call takes it by ref.
                    int size = 1024;
                    // The leading terminator makes the path an empty string if the call writes
                    // nothing, because new string(char*) stops at the first null.
                    buffer[0] = '\0';
                    NativeMethods2.QueryFullProcessImageName(handle, default, buffer, ref size);
                    NativeMethods2.CloseHandle(handle);
                    text = new string(buffer);
                    Icon icon = Icon.ExtractAssociatedIcon(text);
                    // With no icon, the bitmap becomes null rather than the 1x1 placeholder.
                    bitmap = icon?.ToBitmap();
                    if (icon != null) icon.Dispose();
                }
                catch
                {
                }

                // The entry is still added after a swallowed exception, with whatever path and
                // bitmap were set before the exception.
                list.Add(new ProcessInfo(process, process.Id, process.MainWindowTitle, process.ProcessName, text, bitmap));
            }
        }
        stopwatch.Stop();
        App.Logger.LogNone($"{ResourceStringTable.GetString(105111273)}{stopwatch.ElapsedMilliseconds}{ResourceStringTable.GetString(105111069)}");
    }

    /// <summary>
    /// Any exception from GetExecutablePath, including a missing entry point or DLL, gives null, so
    /// callers must handle null.
    /// </summary>
    internal static string TryGetExecutablePath(nint handle)
    {
        try
        {
            return GetExecutablePath(handle);
        }
        catch (EntryPointNotFoundException)
        {
        }
        catch (DllNotFoundException)
        {
        }
        catch
        {
        }
        return null;
    }
}
