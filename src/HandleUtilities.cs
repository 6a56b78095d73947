/*
 * An extension that closes native handles: both the invalid-handle sentinel and zero count as
 * invalid, and an error from CloseHandle is written to Trace.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Security;

public static class HandleUtilities
{
	/// <summary>
	/// Both the invalid-handle sentinel and zero count as invalid, so Release skips either.
	/// </summary>
	public static bool IsInvalid(this nint handle)
	{
		return handle == NativeHandles.InvalidHandleValue || handle == IntPtr.Zero;
	}

	/// <summary>
	/// An exception from CloseHandle is written to Trace and swallowed. The caller's variable keeps
	/// its value, since the handle is passed by value.
	/// </summary>
	[SecurityCritical]
	public static void Release(this nint handle)
	{
		if (!IsInvalid(handle))
		{
			try
			{
				NativeMethods2.CloseHandle(handle);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
		}
	}
}
