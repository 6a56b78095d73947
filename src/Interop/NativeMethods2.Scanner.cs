/*
 * The kernel32 calls and constants the memory scanner uses: reading and writing another process's
 * memory, its bitness, changing a page's protection, and the page protection and region type values of MEMORY_BASIC_INFORMATION.
 */
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class NativeMethods2
{
    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool IsWow64Process(nint process, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool ReadProcessMemory(nint process, nint address, byte* buffer, nint size, out nint bytesRead);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool WriteProcessMemory(nint process, nint address, byte* buffer, nint size, out nint bytesWritten);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool VirtualProtectEx(nint process, nint address, nint size, uint newProtect, out uint oldProtect);

    /// <summary>The Protect values of MEMORY_BASIC_INFORMATION (PAGE_*).</summary>
    [Flags]
    internal enum PageProtection : uint
    {
        NoAccess = 0x01,
        ReadOnly = 0x02,
        ReadWrite = 0x04,
        WriteCopy = 0x08,
        Execute = 0x10,
        ExecuteRead = 0x20,
        ExecuteReadWrite = 0x40,
        ExecuteWriteCopy = 0x80,
        Guard = 0x100,
        NoCache = 0x200,
        WriteCombine = 0x400,
    }

    /// <summary>The Type values of MEMORY_BASIC_INFORMATION (MEM_IMAGE, MEM_MAPPED, MEM_PRIVATE).</summary>
    internal enum RegionType : uint
    {
        Private = 0x20000,
        Mapped = 0x40000,
        Image = 0x1000000,
    }
}
