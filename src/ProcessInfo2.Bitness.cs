using System;
using System.Runtime.InteropServices;

public sealed partial class ProcessInfo2
{
	private bool? is32Bit;

	[DllImport("kernel32.dll", SetLastError = true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool IsWow64Process(IntPtr process, [MarshalAs(UnmanagedType.Bool)] out bool isWow64);

	/// <summary>
	/// Whether the game runs as a 32-bit process: every process on a 32-bit system, and one under
	/// WOW64 on a 64-bit system. Asked once and kept, as a process keeps its bitness.
	/// </summary>
	public bool Is32Bit
	{
		get
		{
			if (is32Bit == null)
			{
				is32Bit = !Environment.Is64BitOperatingSystem
					|| (IsWow64Process(NativeProcess.Handle, out bool isWow64) && isWow64);
			}
			return is32Bit.Value;
		}
	}
}
