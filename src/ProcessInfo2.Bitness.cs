using System;

public sealed partial class ProcessInfo2
{
	/// <summary>
	/// True for a 32-bit process: every process on a 32-bit Windows, and a WOW64 process on a
	/// 64-bit one.
	/// </summary>
	public bool Is32Bit
	{
		get
		{
			if (!Environment.Is64BitOperatingSystem)
				return true;
			return NativeMethods2.IsWow64Process(NativeProcess.Handle, out bool wow64) && wow64;
		}
	}
}
