/*
 * Finds the executable's full path once, through a native module-name query, and caches it in
 * static fields along with its directory and the executing assembly's directory.
 */
using System;
using System.IO;
using System.Reflection;

internal static class PathLocator
{
    private static readonly string AppDataPath;
    private static readonly string CodePath;
    private static readonly string ExeName;

    /// <summary>
    /// ExeName must be set first, because AppDataPath is derived from it through GetExecutablePath.
    /// </summary>
    static PathLocator() {
        ExeName = QueryModuleFileName();
        CodePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        AppDataPath = new FileInfo(GetExecutablePath()).Directory.FullName;
    }

    public static string GetExecutableDirectory()
    {
        return AppDataPath;
    }
    public static string GetBaseDirectory() {
        return CodePath;
    }

    public static string GetExecutablePath() {
        return ExeName;
    }

    public static string GetCommonDataPath() {
        return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ResourceStringTable.GetString(105090464);
    }

    public static unsafe string QueryModuleFileName()
    {
        char* vBuf = stackalloc char[255];

        // IntPtr.Zero asks for the current process's executable. The string is then read from the
        // stack buffer up to its first null character.
        NativeMethods2.GetModuleFileName(IntPtr.Zero, vBuf, 255);
        return new string(vBuf);
    }
}
