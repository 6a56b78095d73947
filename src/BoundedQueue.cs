/*
 * One fixed-size ring segment of SegmentedConcurrentQueue, after the segment design of .NET's
 * ConcurrentQueue. Each slot carries a SequenceNumber that tells producers and consumers whose turn
 * the slot is: a producer may fill slot i at tail position t when SequenceNumber == t, and then
 * sets SequenceNumber = t + 1; a consumer may take it at head position h when
 * SequenceNumber == h + 1, and then sets SequenceNumber = h + Slots.Length for the next lap. Seal
 * adds WrapLimit to the tail counter, so no later push succeeds; Draining keeps taken items in their
 * slots for an enumeration in progress.
 */
using System.Runtime.CompilerServices;
using System.Threading;

public sealed class BoundedQueue<T>
{
	public readonly Slot[] Slots;

	public readonly int Mask;

	/// <summary>Head is the next slot to take, Tail the next slot to fill.</summary>
	public QueueCounters Counters;

	/// <summary>Set while the queue is enumerated or copied: taken items then stay in their slots.</summary>
	public bool Draining;

	private bool sealedForPush;

	public BoundedQueue<T> Next;

	/// <summary>boundedLength must be a power of two.</summary>
	public BoundedQueue(int boundedLength)
	{
		Slots = new Slot[boundedLength];
		Mask = boundedLength - 1;
		for (int i = 0; i < Slots.Length; i++)
		{
			Slots[i].SequenceNumber = i;
		}
	}

	public static int RoundUpToPowerOfTwo(int value)
	{
		value--;
		value |= value >> 1;
		value |= value >> 2;
		value |= value >> 4;
		value |= value >> 8;
		value |= value >> 16;
		return value + 1;
	}

	public int Capacity()
	{
		return Slots.Length;
	}

	/// <summary>What Seal adds to the tail counter.</summary>
	public int WrapLimit()
	{
		return Slots.Length * 2;
	}

	public void Seal()
	{
		if (!sealedForPush)
		{
			sealedForPush = true;
			Interlocked.Add(ref Counters.Tail, WrapLimit());
		}
	}

	public bool TryDequeue(out T item)
	{
		Slot[] slots = Slots;
		SpinWait spinner = default(SpinWait);
		while (true)
		{
			int currentHead = Volatile.Read(ref Counters.Head);
			int index = currentHead & Mask;
			int sequence = Volatile.Read(ref slots[index].SequenceNumber);
			int diff = sequence - (currentHead + 1);
			if (diff == 0)
			{
				if (Interlocked.CompareExchange(ref Counters.Head, currentHead + 1, currentHead) == currentHead)
				{
					item = slots[index].Item;
					if (!Volatile.Read(ref Draining))
					{
						if (RuntimeHelpers.IsReferenceOrContainsReferences<T>())
						{
							slots[index].Item = default(T);
						}
						Volatile.Write(ref slots[index].SequenceNumber, currentHead + slots.Length);
					}
					return true;
				}
			}
			else if (diff < 0)
			{
				bool isSealed = sealedForPush;
				int currentTail = Volatile.Read(ref Counters.Tail);
				if (currentTail - currentHead <= 0 || (isSealed && currentTail - WrapLimit() - currentHead <= 0))
				{
					item = default(T);
					return false;
				}
				spinner.SpinOnce(-1);
			}
		}
	}

	/// <summary>Looks at the head item without taking it; peek false only tells whether one is there.</summary>
	public bool TryPop(out T item, bool peek)
	{
		if (peek)
		{
			Draining = true;
			Interlocked.MemoryBarrier();
		}
		Slot[] slots = Slots;
		SpinWait spinner = default(SpinWait);
		while (true)
		{
			int currentHead = Volatile.Read(ref Counters.Head);
			int index = currentHead & Mask;
			int sequence = Volatile.Read(ref slots[index].SequenceNumber);
			int diff = sequence - (currentHead + 1);
			if (diff == 0)
			{
				item = peek ? slots[index].Item : default(T);
				return true;
			}
			if (diff < 0)
			{
				bool isSealed = sealedForPush;
				int currentTail = Volatile.Read(ref Counters.Tail);
				if (currentTail - currentHead <= 0 || (isSealed && currentTail - WrapLimit() - currentHead <= 0))
				{
					item = default(T);
					return false;
				}
				spinner.SpinOnce(-1);
			}
		}
	}

	/// <summary>False when the segment is full or sealed; the caller then links a new segment.</summary>
	public bool TryPush(T item)
	{
		Slot[] slots = Slots;
		SpinWait spinner = default(SpinWait);
		while (true)
		{
			int currentTail = Volatile.Read(ref Counters.Tail);
			int index = currentTail & Mask;
			int sequence = Volatile.Read(ref slots[index].SequenceNumber);
			int diff = sequence - currentTail;
			if (diff == 0)
			{
				if (Interlocked.CompareExchange(ref Counters.Tail, currentTail + 1, currentTail) == currentTail)
				{
					slots[index].Item = item;
					Volatile.Write(ref slots[index].SequenceNumber, currentTail + 1);
					return true;
				}
			}
			else if (diff < 0)
			{
				return false;
			}
			spinner.SpinOnce(-1);
		}
	}

	public struct Slot
	{
		/// <summary>The item.</summary>
		public T Item;

		/// <summary>The sequence number.</summary>
		public int SequenceNumber;
	}
}
