/*
 * Releases its stored native handle through NativeMarshaller.CloseHandle, returning that call's
 * success flag; GetRawHandle returns the stored value unchanged.
 */
using System.Security;
using Microsoft.Win32.SafeHandles;

internal sealed class SafeNativeHandle : NativeHandleBase {
    [SecurityCritical]
    protected override bool ReleaseHandle() {
        return NativeMarshaller.CloseHandle(handle);
    }

    [SecurityCritical]
    [SecuritySafeCritical]
    internal static SafeNativeHandle Create() {
        // No handle value is assigned here.
        return new SafeNativeHandle();
    }

    [SecurityCritical]
    internal nint GetRawHandle() {
        return handle;
    }
}
