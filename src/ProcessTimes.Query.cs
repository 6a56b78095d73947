/*
 * Reads a process's creation and exit times (FILETIME ticks) from the system.
 */
using Microsoft.Win32.SafeHandles;

internal sealed partial class ProcessTimes {
    /// <summary>
    /// Both are 0 when the times cannot be read; the end is 0 while the process runs.
    /// </summary>
    private static (long start, long end) QueryTimes(SafeProcessHandle handle) {
        if (!NativeMethods2.GetProcessTimes(handle, out long creation, out long exit, out _, out _))
            return (0, 0);
        return (creation, exit);
    }
}
