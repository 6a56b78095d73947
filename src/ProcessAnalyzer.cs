/*
 * The one process the trainer works on. Attach takes a running process; Modules then reserves,
 * describes and frees memory in it through the kernel32 calls of NativeMethods2, and
 * DisposeComponents lets the process go again.
 */
using System;
using System.Diagnostics;

namespace App
{
    internal sealed partial class ProcessAnalyzer
    {
        public static ProcessAnalyzer Instance { get; } = new ProcessAnalyzer();

        /// <summary>
        /// The attached process, or null when nothing is attached.
        /// </summary>
        public ProcessInfo2 TargetProcess { get; private set; }

        /// <summary>
        /// Memory access to the attached process, or null when nothing is attached.
        /// </summary>
        public ProcessMemoryManager Modules { get; private set; }

        private ProcessAnalyzer()
        {
        }

        /// <summary>
        /// Lets any previous process go, then works on this one. The analyzer disposes the
        /// process in DisposeComponents.
        /// </summary>
        public void Attach(Process process)
        {
            DisposeComponents();
            TargetProcess = new ProcessInfo2(process);
            Modules = new ProcessMemoryManager(process);
            AttachComponents();
        }

        public void DisposeComponents()
        {
            DetachComponents();
            Modules = null;
            TargetProcess?.NativeProcess?.Dispose();
            TargetProcess = null;
        }
    }

    /// <summary>
    /// Reserves, describes and frees memory in one process through the handle its Process holds.
    /// </summary>
    internal sealed partial class ProcessMemoryManager
    {
        private readonly Process process;

        public ProcessMemoryManager(Process process)
        {
            this.process = process;
        }

        /// <summary>
        /// True while the process runs.
        /// </summary>
        public bool IsActive
        {
            get
            {
                try
                {
                    return !process.HasExited;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Reserves size bytes at address (0 lets the system choose), readable, writable and
        /// executable. Returns the base of the region, or 0 when nothing was allocated.
        /// </summary>
        public long AllocateMemory(long address, int size, NativeMethods2.AllocationOptions options)
        {
            return NativeMethods2.VirtualAllocEx(process.Handle, (nint)address, size, options, NativeMethods2.PageExecuteReadWrite);
        }

        /// <summary>
        /// Describes the region that holds address; all zero when the query fails.
        /// </summary>
        public unsafe NativeMethods2.MemoryRegionInfo GetRegionInfo(long address)
        {
            if (NativeMethods2.VirtualQueryEx(process.Handle, (nint)address, out NativeMethods2.MemoryRegionInfo info, sizeof(NativeMethods2.MemoryRegionInfo)) == 0)
                return default;
            return info;
        }

        /// <summary>
        /// Frees the region allocated at address: released entirely, or only decommitted.
        /// </summary>
        public bool ReleaseMemory(long address, bool release)
        {
            return NativeMethods2.VirtualFreeEx(process.Handle, (nint)address, 0, release ? NativeMethods2.MemRelease : NativeMethods2.MemDecommit);
        }
    }
}
