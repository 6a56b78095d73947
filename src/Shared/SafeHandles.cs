/*
 * Bases of the program's own safe handles: both close their handle through CloseHandle.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

public abstract class CallbackSafeHandle : SafeHandle
{
    protected CallbackSafeHandle() : base(IntPtr.Zero, true)
    {
    }

    protected CallbackSafeHandle(IntPtr handle, bool ownsHandle) : base(IntPtr.Zero, ownsHandle)
    {
        SetHandle(handle);
    }

    public override bool IsInvalid => handle == IntPtr.Zero || handle == NativeHandles.InvalidHandleValue;

    protected override bool ReleaseHandle()
    {
        return NativeMethods2.CloseHandle(handle);
    }
}

public sealed partial class FlaggedSafeHandle
{
    public FlaggedSafeHandle(IntPtr handle, bool ownsHandle) : base(handle, ownsHandle)
    {
    }
}

internal abstract class NativeHandleBase : SafeHandleZeroOrMinusOneIsInvalid
{
    protected NativeHandleBase() : base(true)
    {
    }
}

internal static class NativeMarshaller
{
    internal static bool CloseHandle(nint handle) => NativeMethods2.CloseHandle(handle);

    internal static object PtrToStructure(IntPtr pointer, Type type) => Marshal.PtrToStructure(pointer, type);
}
