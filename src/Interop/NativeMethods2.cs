/*
 * The program's kernel32 process, snapshot, library and handle declarations. Only the calls the
 * program makes are here.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal static unsafe partial class NativeMethods2
{
    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool CloseHandle(nint handle);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern int GetModuleFileName(IntPtr module, char* fileName, int size);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    internal static extern int GetPackageFullName(IntPtr process, ref int length, StringBuilder fullName);

    [Flags]
    internal enum ProcessAccessRights : uint
    {
        VmRead = 0x0010,
        QueryInformation = 0x0400,
        SpecificRightsAll = 0xFFFF,
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    internal static extern nint OpenProcess(ProcessAccessRights access, [MarshalAs(UnmanagedType.Bool)] bool inheritHandle, int processId);

    /// <summary>QueryFullProcessImageNameW: the full path of a process's executable.</summary>
    [DllImport("kernel32.dll", EntryPoint = "QueryFullProcessImageNameW", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool QueryFullProcessImageName(nint process, int flags, char* path, ref int size);

    [Flags]
    internal enum SnapshotFlags : uint
    {
        Process = 0x00000002,
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    internal static extern nint CreateToolhelp32Snapshot(SnapshotFlags flags, int processId);

    /// <summary>One process of a Toolhelp snapshot (PROCESSENTRY32W); Size must hold its marshalled size.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ProcessEntry32
    {
        public int Size;
        public int Usage;
        public int ProcessId;
        public IntPtr DefaultHeapId;
        public int ModuleId;
        public int Threads;
        public int ParentProcessId;
        public int BasePriority;
        public int Flags;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string ExeFile;
    }

    [DllImport("kernel32.dll", EntryPoint = "Process32FirstW", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool Process32First(nint snapshot, ref ProcessEntry32 entry);

    [DllImport("kernel32.dll", EntryPoint = "Process32NextW", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool Process32Next(nint snapshot, ref ProcessEntry32 entry);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern IntPtr LoadLibrary(string path);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, BestFitMapping = false, SetLastError = true)]
    internal static extern IntPtr GetFunctionAddress(IntPtr module, string name);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool FreeLibrary(IntPtr module);
}

internal static class NativeHandles
{
    internal static readonly nint InvalidHandleValue = -1;
}
