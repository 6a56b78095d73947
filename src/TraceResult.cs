/*
 * The row of a traced thread: the instruction where the trace began, like any hit, plus the
 * registers of every single step the thread took from there, in order. Steps come in on the
 * debugger's thread while the view reads them, so the list is guarded by a lock.
 */
using System.Collections.Generic;

public sealed class TraceResult : InstructionHolder
{
	private readonly List<RegisterSnapshot> steps = new List<RegisterSnapshot>();

	internal TraceResult(NativeMethods2.ContextState context, ulong thread)
		: base(context, thread)
	{
	}

	/// <summary>The registers after each step, oldest first; a copy taken under the lock.</summary>
	public IReadOnlyList<RegisterSnapshot> Steps
	{
		get
		{
			lock (steps)
			{
				return steps.ToArray();
			}
		}
	}

	internal void AddSingleStep(NativeMethods2.ContextState context)
	{
		lock (steps)
		{
			steps.Add(new RegisterSnapshot(context));
		}
	}
}
