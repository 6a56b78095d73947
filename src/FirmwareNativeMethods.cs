/*
 * The kernel32 calls that read the firmware's raw tables (ACPI, FIRM, RSMB), with the provider
 * signatures they take.
 */
using System.Runtime.InteropServices;

public static class FirmwareNativeMethods
{
    /// <summary>
    /// Each value is a provider signature passed unchanged to the kernel32 calls below.
    /// </summary>
    public enum FirmwareTableProvider : uint
    {
        Acpi = 1094930505u,
        Firm = 1179210317u,
        Rsmb = 1381190978u
    }

    /// <summary>
    /// Returns bytes copied, or the size needed when bufferSize is too small, so callers can query
    /// with zero first; zero signals failure, read through Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetSystemFirmwareTable", SetLastError = true, ThrowOnUnmappableChar = true)]
    internal static extern uint GetSystemFirmwareTable(FirmwareNativeMethods.FirmwareTableProvider provider, uint tableId, nint buffer, uint bufferSize);

    /// <summary>
    /// Fills buffer with four-byte table identifiers under the same size-query rule as
    /// GetSystemFirmwareTable.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "EnumSystemFirmwareTables", SetLastError = true)]
    internal static extern uint EnumSystemFirmwareTables(FirmwareNativeMethods.FirmwareTableProvider provider, nint buffer, uint bufferSize);
}
