/*
 * Treats a native handle as invalid when it equals NativeHandles.InvalidHandleValue or zero.
 */
using System;

public sealed class HandleWrapper : CallbackSafeHandle
{
	public override bool IsInvalid
	{
		get
		{
			if (handle == NativeHandles.InvalidHandleValue)
			{
				return true;
			}
			return handle == IntPtr.Zero;
		}
	}

	private static class Callbacks
	{
		public static Func<nint, bool> HandlePredicate;
	}
}
