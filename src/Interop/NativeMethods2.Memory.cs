/*
 * The kernel32 calls that reserve, describe and free memory in another process, and read its times.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

internal static unsafe partial class NativeMethods2
{
    /// <summary>
    /// The flAllocationType of VirtualAllocEx.
    /// </summary>
    [Flags]
    internal enum AllocationOptions : uint
    {
        Commit = 0x1000,
        Reserve = 0x2000,
        Reset = 0x80000,
        TopDown = 0x100000,
    }

    /// <summary>
    /// MEMORY_BASIC_INFORMATION. The pointer-sized fields keep the layout right for 32- and
    /// 64-bit processes (the 64-bit padding after AllocationProtect comes from alignment).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MemoryRegionInfo
    {
        public nint BaseAddress;
        public nint AllocationBase;
        public uint AllocationProtect;
        public nint RegionSize;
        public uint State;
        public uint Protect;
        public uint Type;
    }

    internal const uint MemDecommit = 0x4000;
    internal const uint MemRelease = 0x8000;
    internal const uint PageExecuteReadWrite = 0x40;

    [DllImport("kernel32.dll", SetLastError = true)]
    internal static extern nint VirtualAllocEx(nint process, nint address, nint size, AllocationOptions allocationType, uint protect);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool VirtualFreeEx(nint process, nint address, nint size, uint freeType);

    [DllImport("kernel32.dll", SetLastError = true)]
    internal static extern nint VirtualQueryEx(nint process, nint address, out MemoryRegionInfo info, nint length);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetProcessTimes(SafeProcessHandle process, out long creationTime, out long exitTime, out long kernelTime, out long userTime);
}
