/*
 * How a trace entry is made and filled: the constructor takes the snapshots out of the thread
 * context that hit, and Populate reads the stack around RSP and RBP from the target process and
 * then lets the subclass fetch its instruction through Refresh.
 */
using System;
using System.Collections.Generic;
using App;

public abstract partial class InstructionTrace
{
	/// <summary>Stack slots read on each side: 32 eight-byte values.</summary>
	private const int StackSlots = 32;

	/// <summary>
	/// The entry of the instruction at context.Rip, hit once. thread names the thread the hit came
	/// from (its handle or its id); the entry itself is told apart by Registers.Id.
	/// </summary>
	internal InstructionTrace(NativeMethods2.ContextState context, ulong thread)
	{
		address = context.Rip;
		registers = new RegisterSnapshot(context);
		fpu = new RegisterFile(context);
		hits = 1;
		stackValuesRsp = new Dictionary<int, long>();
		stackValuesRbp = new Dictionary<int, long>();
	}

	/// <summary>
	/// Fills StackValuesRsp with the values at RSP+0 to RSP+0xF8 and StackValuesRbp with those at
	/// RBP-0x80 to RBP+0x78, keyed by their offset; slots that can't be read are left out. Then
	/// Refresh fetches the instruction.
	/// </summary>
	public void Populate()
	{
		ReadStack(stackValuesRsp, (long)registers.Word4, 0);
		ReadStack(stackValuesRbp, (long)registers.Word5, -StackSlots / 2 * sizeof(long));
		Refresh();
	}

	private static unsafe void ReadStack(Dictionary<int, long> values, long baseAddress, int firstOffset)
	{
		ProcessAnalyzer analyzer = ProcessAnalyzer.Instance;
		if (!analyzer.Attached)
		{
			return;
		}
		nint process = analyzer.TargetProcess.NativeProcess.Handle;
		long slot;
		for (int i = 0; i < StackSlots; i++)
		{
			int offset = firstOffset + i * sizeof(long);
			if (NativeMethods2.ReadProcessMemory(process, (nint)(baseAddress + offset), (byte*)&slot, sizeof(long), out nint read) && read == sizeof(long))
			{
				values[offset] = slot;
			}
		}
	}
}
