/*
 * Asks a native call for a package full name, skipping the call on older Windows, and reports
 * whether the final result differs from 15700.
 */
using System;
using System.Text;

internal static class WindowsInterop
{
    public static bool TryQueryString(IntPtr filePointer, out StringBuilder fileVersionBuffer) {
        fileVersionBuffer = new StringBuilder(0);

        // Windows 7 and older lack the native call, so skip the query there.
        if (IsLegacyWindows()) {
            return false;
        }

        var hMem = 0;
        var sizeDetected = NativeMethods2.GetPackageFullName(filePointer, ref hMem, fileVersionBuffer);
        // A 122 result means the call with an empty buffer wrote the needed length into hMem,
        // which sizes the second call. Any other result is judged directly.
        if (sizeDetected != 122) {
            return sizeDetected != 15700;
        }

        fileVersionBuffer = new StringBuilder(hMem);
        sizeDetected = NativeMethods2.GetPackageFullName(filePointer, ref hMem, fileVersionBuffer);

        return sizeDetected != 15700;
    }

    internal static bool IsLegacyWindows() {
        var major = Environment.OSVersion.Version.Major;
        var minor = Environment.OSVersion.Version.Minor;
        // true for Windows 7 (6.1) and older
        return major + minor / 10.0 <= 6.1;
    }
}
