/*
 * Looks at the game process for the debugger: the instruction that sits at an address of the
 * target, read from its memory and decoded for its bitness, and a handle to one of its threads
 * for reading and setting that thread's context.
 */
using System;
using System.Runtime.InteropServices;

internal static class AddressResolver
{
	// No x86 instruction is longer than 15 bytes.
	private const int MaxInstructionLength = 15;

	private const uint ThreadAllAccess = 0x1FFFFF;

	[DllImport("kernel32.dll", SetLastError = true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool ReadProcessMemory(IntPtr process, IntPtr address, byte[] buffer, IntPtr size, out IntPtr bytesRead);

	[DllImport("kernel32.dll", SetLastError = true)]
	private static extern IntPtr OpenThread(uint access, [MarshalAs(UnmanagedType.Bool)] bool inheritHandle, uint threadId);

	/// <summary>
	/// Decodes the instruction at address in the target process. Bytes that can't be read (the
	/// end of a readable region) are left out, so an instruction cut short decodes as invalid.
	/// </summary>
	public static CodeWriter2 CreateJump(long address)
	{
		ProcessInfo2 target = App.ProcessAnalyzer.Instance.TargetProcess;
		var bytes = new byte[MaxInstructionLength];
		if (!ReadProcessMemory(target.NativeProcess.Handle, (IntPtr)address, bytes, (IntPtr)bytes.Length, out IntPtr read))
		{
			read = IntPtr.Zero;
		}
		var decoder = Iced.Intel.Decoder.Create(target.Is32Bit ? 32 : 64, new ByteArrayView(bytes, 0, (int)read), unchecked((ulong)address), EmitFlags.None);
		return decoder.Decode();
	}

	/// <summary>
	/// A handle with full access to the thread with this id, or 0 when it can't be opened; the
	/// caller closes it.
	/// </summary>
	public static long GetThreadHandle(long threadId)
	{
		return (long)OpenThread(ThreadAllAccess, false, (uint)threadId);
	}
}
