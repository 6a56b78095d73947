/*
 * Reads a process's start and end tick counts once, through QueryTimes, when the object is built,
 * and keeps an enabled flag with them.
 */
using Microsoft.Win32.SafeHandles;

internal sealed partial class ProcessTimes {
    internal readonly long StartTicks;
    private readonly bool enabled;
    private readonly long endTicks;

    internal ProcessTimes(bool enabled, SafeProcessHandle handle) {
        this.enabled = enabled;
        (long start, long end) = QueryTimes(handle);
        StartTicks = start;
        endTicks = end;
    }
}
