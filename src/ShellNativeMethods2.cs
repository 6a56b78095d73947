/*
 * Shell declarations for the folder picker (FileOpenDialog): the IFileDialog option flags (FOS_*),
 * the display-name form (SIGDN) and the empty owner handle.
 */
using System;

public static partial class ShellNativeMethods2
{
    public static readonly nint EmptyPointer = IntPtr.Zero;

    [Flags]
    public enum DialogFlags : uint
    {
        NoChangeDir = 0x8,
        PickFolders = 0x20,
        ForceFileSystem = 0x40,
        AllNonStorageItems = 0x80,
        NoValidate = 0x100,
        AllowMultiSelect = 0x200,
        PathMustExist = 0x800,
        FileMustExist = 0x1000,
        NoReadOnlyReturn = 0x8000,
        NoTestFileCreate = 0x10000,
        HidePinnedPlaces = 0x40000,
        NoDereferenceLinks = 0x100000,
        DontAddToRecent = 0x2000000,
        ForceShowHidden = 0x10000000
    }

    public enum ClipFormat : uint
    {
        DesktopAbsoluteParsing = 0x80028000
    }
}

/// <summary>Win32 error codes the shell dialogs report inside an HRESULT.</summary>
public enum DeviceId
{
    Cancelled = 1223
}

public static class IdNormalizer
{
    /// <summary>True when hr is the HRESULT the shell makes of the Win32 error id (0x8007xxxx).</summary>
    public static bool IsIdMatch(int hr, DeviceId id)
    {
        return hr == unchecked((int)0x80070000 | (int)id);
    }
}
