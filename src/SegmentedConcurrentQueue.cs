/*
 * An unbounded first-in-first-out queue built as a linked chain of BoundedQueue segments:
 * producers push into tail and consumers take from head. When a push fails, a new segment is
 * linked and becomes the tail. Fast paths touch one segment without locking, while syncRoot guards
 * every move of head or tail and every walk over middle segments. Snapshot marks the live segments
 * Draining and calls Seal on the tail, then reads fixed bounds that ToArray, CopyTo and
 * enumeration all share. Counts come from each segment's Head and Tail counters and its WrapLimit.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

public sealed class SegmentedConcurrentQueue<T> : IProducerConsumerCollection<T>, IEnumerable<T>, IEnumerable, ICollection, IReadOnlyCollection<T>
{
	private object syncRoot;

	/// <summary>
	/// Segment that receives new items; after construction it is replaced only under syncRoot, in
	/// EnqueueSlow or Clear.
	/// </summary>
	private volatile BoundedQueue<T> tail;

	/// <summary>
	/// Segment items are taken from; after construction it moves only under syncRoot, in
	/// TryDequeueSlow or Clear.
	/// </summary>
	private volatile BoundedQueue<T> head;

	public SegmentedConcurrentQueue()
	{
		syncRoot = new object();
		// Both ends start on one 32-slot segment, and the chain grows from there as segments fill.
		BoundedQueue<T> segment = new BoundedQueue<T>(32);
		head = segment;
		tail = segment;
	}

	public SegmentedConcurrentQueue(IEnumerable<T> enumerable)
	{
		if (enumerable == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105117286));
		}
		InitializeFrom(enumerable);
	}

	private void InitializeFrom(IEnumerable<T> enumerable)
	{
		ICollection<T> collection = enumerable as ICollection<T>;
		syncRoot = new object();
		// Only a known count above 32 changes the first segment's size, capped at 1048576 slots; a
		// collection of 20 keeps the default 32.
		int capacity = 32;
		if (collection != null)
		{
			int count = collection.Count;
			if (count > capacity)
			{
				capacity = Math.Min(BoundedQueue<T>.RoundUpToPowerOfTwo(count), 1048576);
			}
		}
		BoundedQueue<T> segment = new BoundedQueue<T>(capacity);
		tail = (head = segment);
		// Items still go through Enqueue, so an enumerable with no Count, or one larger than the
		// cap, grows the chain as usual.
		foreach (T item in enumerable)
		{
			Enqueue(item);
		}
	}

	void ICollection.CopyTo(Array array, int index)
	{
		// A T[] gets the typed CopyTo with its checks; any other array receives a ToArray
		// snapshot, and Array.CopyTo raises its own errors for a wrong element type or size.
		if (array is T[] array2)
		{
			CopyTo(array2, index);
			return;
		}
		if (array == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105117293));
		}
		ToArray().CopyTo(array, index);
	}

	bool ICollection.IsSynchronized => false;

	object ICollection.SyncRoot => throw new NotSupportedException(ResourceStringTable.GetString(105117304));

	IEnumerator IEnumerable.GetEnumerator()
	{
		return ((IEnumerable<T>)this).GetEnumerator();
	}

	bool IProducerConsumerCollection<T>.TryAdd(T item)
	{
		Enqueue(item);
		return true;
	}

	bool IProducerConsumerCollection<T>.TryTake(out T item)
	{
		return TryDequeue(out item);
	}

	public bool IsEmpty()
	{
		T result;
		return !TryPeek(out result, peek: false);
	}

	public T[] ToArray()
	{
		// Snapshot fixes the range once, so the array length and the items enumerated describe the
		// same range.
		Snapshot(out var first, out var firstLow, out var last, out var lastHigh);
		T[] array = new T[GetCount(first, firstLow, last, lastHigh)];
		IEnumerator<T> enumerator = Enumerate(first, firstLow, last, lastHigh);
		try
		{
			int position = 0;
			while (enumerator.MoveNext())
			{
				array[position++] = enumerator.Current;
			}
		}
		finally
		{
			enumerator?.Dispose();
		}
		return array;
	}

	public int Count
	{
		get
		{
			// Reads head, tail and their counters without a lock, then re-reads them all; if
			// anything moved in between, it spins and starts over.
			SpinWait spinWait = default(SpinWait);
			while (true)
			{
				BoundedQueue<T> headSegment = head;
				BoundedQueue<T> tailSegment = tail;
				int headLow = Volatile.Read(ref headSegment.Counters.Head);
				int headHigh = Volatile.Read(ref headSegment.Counters.Tail);
				// With a single segment, its own pair of counters gives the count.
				if (headSegment == tailSegment)
				{
					if (headSegment == head && tailSegment == tail && headLow == Volatile.Read(ref headSegment.Counters.Head) && headHigh == Volatile.Read(ref headSegment.Counters.Tail))
					{
						return GetCount(headSegment, headLow, headHigh);
					}
				}
				else if (headSegment.Next == tailSegment)
				{
					// With two adjacent segments, both pairs of counters must stay unchanged
					// across the re-read.
					int tailLow = Volatile.Read(ref tailSegment.Counters.Head);
					int tailHigh = Volatile.Read(ref tailSegment.Counters.Tail);
					if (headSegment == head && tailSegment == tail && headLow == Volatile.Read(ref headSegment.Counters.Head) && headHigh == Volatile.Read(ref headSegment.Counters.Tail) && tailLow == Volatile.Read(ref tailSegment.Counters.Head) && tailHigh == Volatile.Read(ref tailSegment.Counters.Tail))
					{
						return GetCount(headSegment, headLow, headHigh) + GetCount(tailSegment, tailLow, tailHigh);
					}
				}
				else
				{
					// With three or more segments, the lock keeps head and tail fixed while the
					// middle ones are summed, each adding Tail minus its WrapLimit.
					lock (syncRoot)
					{
						if (headSegment == head && tailSegment == tail)
						{
							int tailLow = Volatile.Read(ref tailSegment.Counters.Head);
							int tailHigh = Volatile.Read(ref tailSegment.Counters.Tail);
							if (headLow == Volatile.Read(ref headSegment.Counters.Head) && headHigh == Volatile.Read(ref headSegment.Counters.Tail) && tailLow == Volatile.Read(ref tailSegment.Counters.Head) && tailHigh == Volatile.Read(ref tailSegment.Counters.Tail))
							{
								int total = GetCount(headSegment, headLow, headHigh) + GetCount(tailSegment, tailLow, tailHigh);
								for (BoundedQueue<T> segment = headSegment.Next; segment != tailSegment; segment = segment.Next)
								{
									total += segment.Counters.Tail - segment.WrapLimit();
								}
								return total;
							}
						}
					}
				}
				spinWait.SpinOnce();
			}
		}
	}

	/// <summary>
	/// Counts one segment's items from its low and high counters. Equal values, or low equal to
	/// high minus WrapLimit, mean empty. Otherwise both are masked to slot positions: masked values
	/// 30 and 3 in 32 slots give 32 - 30 + 3 = 5, and equal masked values from unequal raw ones
	/// give Slots.Length.
	/// </summary>
	private static int GetCount(BoundedQueue<T> segment, int low, int high)
	{
		if (low != high && low != high - segment.WrapLimit())
		{
			low &= segment.Mask;
			high &= segment.Mask;
			if (low >= high)
			{
				return segment.Slots.Length - low + high;
			}
			return high - low;
		}
		return 0;
	}

	/// <summary>
	/// Counts a snapshot range in a long: the first segment from firstLow up to its high counter
	/// less WrapLimit, each middle segment's Tail less WrapLimit, and the last segment up to
	/// lastHigh less WrapLimit.
	/// </summary>
	private static long GetCount(BoundedQueue<T> first, int firstLow, BoundedQueue<T> last, int lastHigh)
	{
		long count = 0L;
		int firstHigh = ((first == last) ? lastHigh : Volatile.Read(ref first.Counters.Tail)) - first.WrapLimit();
		if (firstLow < firstHigh)
		{
			firstLow &= first.Mask;
			firstHigh &= first.Mask;
			count += ((firstLow < firstHigh) ? (firstHigh - firstLow) : (first.Slots.Length - firstLow + firstHigh));
		}
		if (first != last)
		{
			for (BoundedQueue<T> segment = first.Next; segment != last; segment = segment.Next)
			{
				count += segment.Counters.Tail - segment.WrapLimit();
			}
			count += lastHigh - last.WrapLimit();
		}
		return count;
	}

	public void CopyTo(T[] array, int index)
	{
		if (array == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105116123));
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105116134));
		}
		Snapshot(out var first, out var firstLow, out var last, out var lastHigh);
		long count = GetCount(first, firstLow, last, lastHigh);
		// Rejects an array too short for the snapshot; for example, length 10 with count 4 allows
		// index 6 but not index 7.
		if ((long)index > array.Length - count)
		{
			throw new ArgumentException(ResourceStringTable.GetString(105116141));
		}
		int position = index;
		IEnumerator<T> enumerator = Enumerate(first, firstLow, last, lastHigh);
		try
		{
			while (enumerator.MoveNext())
			{
				array[position++] = enumerator.Current;
			}
		}
		finally
		{
			enumerator?.Dispose();
		}
	}

	/// <summary>
	/// The range is fixed when GetEnumerator is called, not on the first MoveNext, because
	/// Enumerate runs lazily as an iterator.
	/// </summary>
	public IEnumerator<T> GetEnumerator()
	{
		Snapshot(out var first, out var firstLow, out var last, out var lastHigh);
		return Enumerate(first, firstLow, last, lastHigh);
	}

	/// <summary>
	/// Under syncRoot, marks every segment from head to tail Draining and seals the tail, then
	/// reads head's Head and tail's Tail as the range bounds.
	/// </summary>
	private void Snapshot(out BoundedQueue<T> first, out int firstLow, out BoundedQueue<T> last, out int lastHigh)
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			Monitor.Enter(obj, ref lockTaken);
			first = head;
			last = tail;
			BoundedQueue<T> segment = first;
			while (true)
			{
				segment.Draining = true;
				if (segment == last)
				{
					break;
				}
				segment = segment.Next;
			}
			last.Seal();
			firstLow = Volatile.Read(ref first.Counters.Head);
			lastHigh = Volatile.Read(ref last.Counters.Tail);
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
	}

	/// <summary>
	/// Spins until the slot's SequenceNumber, masked, equals relativeIndex + 1 masked, and only then
	/// reads Item, so a slot counted in the range is read once its SequenceNumber matches that position.
	/// </summary>
	private T GetItemWhenAvailable(BoundedQueue<T> segment, int relativeIndex)
	{
		int expected = relativeIndex + 1 & segment.Mask;
		if ((segment.Slots[relativeIndex].SequenceNumber & segment.Mask) != expected)
		{
			SpinWait spinWait = default(SpinWait);
			while ((Volatile.Read(ref segment.Slots[relativeIndex].SequenceNumber) & segment.Mask) != expected)
			{
				spinWait.SpinOnce();
			}
		}
		return segment.Slots[relativeIndex].Item;
	}

	/// <summary>
	/// Yields items in the order of the four-argument GetCount so counts and items agree: the first
	/// segment from firstLow, each middle segment from slot 0, then the last segment up to lastHigh
	/// less WrapLimit.
	/// </summary>
	private IEnumerator<T> Enumerate(BoundedQueue<T> first, int firstLow, BoundedQueue<T> last, int lastHigh)
	{
		int firstHigh = ((first == last) ? lastHigh : Volatile.Read(ref first.Counters.Tail)) - first.WrapLimit();
		if (firstLow < firstHigh)
		{
			firstLow &= first.Mask;
			firstHigh &= first.Mask;
			if (firstLow < firstHigh)
			{
				for (int i = firstLow; i < firstHigh; i++)
				{
					yield return GetItemWhenAvailable(first, i);
				}
			}
			else
			{
				// A wrapped range runs to the end of the slot array, then continues from slot 0.
				for (int i = firstLow; i < first.Slots.Length; i++)
				{
					yield return GetItemWhenAvailable(first, i);
				}
				for (int i = 0; i < firstHigh; i++)
				{
					yield return GetItemWhenAvailable(first, i);
				}
			}
		}
		if (first != last)
		{
			for (BoundedQueue<T> segment = first.Next; segment != last; segment = segment.Next)
			{
				int segmentCount = segment.Counters.Tail - segment.WrapLimit();
				for (int i = 0; i < segmentCount; i++)
				{
					yield return GetItemWhenAvailable(segment, i);
				}
			}
			lastHigh -= last.WrapLimit();
			for (int i = 0; i < lastHigh; i++)
			{
				yield return GetItemWhenAvailable(last, i);
			}
		}
	}

	public void Enqueue(T item)
	{
		// Fast path pushes to the current tail; only a failed push takes the slow path.
		if (!tail.TryPush(item))
		{
			EnqueueSlow(item);
		}
	}

	/// <summary>
	/// Retries against the latest tail. Under the lock, only a thread that still sees the failed
	/// segment as tail seals it and links a successor, so concurrent callers add one segment, not
	/// several.
	/// </summary>
	private void EnqueueSlow(T item)
	{
		while (true)
		{
			BoundedQueue<T> current = tail;
			if (current.TryPush(item))
			{
				return;
			}
			lock (syncRoot)
			{
				if (current == tail)
				{
					current.Seal();
					// A successor to a Draining segment starts at 32 slots; otherwise capacity
					// doubles up to 1048576, so 64 becomes 128.
					BoundedQueue<T> segment = new BoundedQueue<T>(current.Draining ? 32 : Math.Min(current.Capacity() * 2, 1048576));
					// Next is linked before tail moves, so a walk from head always reaches the new
					// segment.
					current.Next = segment;
					tail = segment;
				}
			}
		}
	}

	public bool TryDequeue(out T item)
	{
		if (!head.TryDequeue(out item))
		{
			return TryDequeueSlow(out item);
		}
		return true;
	}

	private bool TryDequeueSlow(out T item)
	{
		while (true)
		{
			BoundedQueue<T> current = head;
			if (current.TryDequeue(out item))
			{
				break;
			}
			// With no successor, the queue is empty at this moment.
			if (current.Next == null)
			{
				item = default(T);
				return false;
			}
			// The item may have been pushed just before the successor was linked, and moving head
			// without this second try could skip it.
			if (current.TryDequeue(out item))
			{
				break;
			}
			lock (syncRoot)
			{
				// Only one thread moves head past a given segment.
				if (current == head)
				{
					head = current.Next;
				}
			}
		}
		return true;
	}

	public bool TryPeek(out T item)
	{
		return TryPeek(out item, peek: true);
	}

	/// <summary>
	/// Walks from head without moving it and returns the first item TryPop reports. Next is read
	/// before TryPop and again after a failure, so a segment that gains a successor between the two
	/// reads is retried rather than treated as the end.
	/// </summary>
	private bool TryPeek(out T item, bool peek)
	{
		BoundedQueue<T> segment = head;
		while (true)
		{
			BoundedQueue<T> next = Volatile.Read(ref segment.Next);
			if (!segment.TryPop(out item, peek))
			{
				if (next != null)
				{
					segment = next;
				}
				else if (Volatile.Read(ref segment.Next) == null)
				{
					break;
				}
				continue;
			}
			return true;
		}
		item = default(T);
		return false;
	}

	/// <summary>
	/// Under the lock, seals the old tail and makes a new empty 32-slot segment both head and tail.
	/// </summary>
	public void Clear()
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			Monitor.Enter(obj, ref lockTaken);
			tail.Seal();
			BoundedQueue<T> segment = new BoundedQueue<T>(32);
			BoundedQueue<T> newTail = segment;
			head = segment;
			tail = newTail;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
	}
}
