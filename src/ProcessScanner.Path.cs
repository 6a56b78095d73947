/*
 * Reads the executable path of a process through its handle.
 */
public static partial class ProcessScanner
{
    /// <summary>
    /// The full path of the process's executable, or null when the system cannot tell it.
    /// </summary>
    private static unsafe string GetExecutablePath(nint handle)
    {
        char* buffer = stackalloc char[1024];
        int size = 1024;
        if (!NativeMethods2.QueryFullProcessImageName(handle, 0, buffer, ref size))
            return null;
        return new string(buffer, 0, size);
    }
}
