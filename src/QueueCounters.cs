using System.Runtime.InteropServices;

/// <summary>Head and tail counters, each on its own cache line so producers and consumers do not contend.</summary>
[StructLayout(LayoutKind.Explicit, Size = 384)]
public struct QueueCounters
{
	[FieldOffset(128)]
	public int Head;

	[FieldOffset(256)]
	public int Tail;
}
