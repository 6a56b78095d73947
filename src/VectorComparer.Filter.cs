/*
 * Narrows an earlier search over one memory block by comparing its current bytes with the previous
 * snapshot, 32 bytes at a time with AVX2 vectors. Every position that passes the filter is queued
 * as a Match2 with its address, current value and value kind. FilterVectors views both spans as
 * vectors of each element type and picks a branch by the entry's value kind. It broadcasts the
 * target and upper values, then hands each pair of vectors to a compare helper that returns a bit
 * mask of matching lanes. Unsigned kinds are shifted into signed order first so signed compares
 * can serve them, while the MatchByte, MatchSByte, MatchInt16 and MatchUInt16 helpers apply the
 * comparison operators to one scalar value at a time.
 */
using App;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

static partial class VectorComparer
{

	/// <summary>Compare the current block with the previous one and queue every value that matches the filter.</summary>
	public static void FilterVectors(long baseAddress, Span<byte> current, Span<byte> previous, SegmentedConcurrentQueue<Match2> results, FilterEntry entry)
	{
		// MemoryMarshal.Cast counts only whole 32-byte vectors, so bytes past the last multiple of
		// 32 are never examined; e.g. a 100-byte block yields three vectors covering bytes 0 to
		// 95. All these views reinterpret the same memory rather than copying it.
		Span<Vector256<byte>> currentBytes = MemoryMarshal.Cast<byte, Vector256<byte>>(current);
		Span<Vector256<sbyte>> currentSBytes = MemoryMarshal.Cast<byte, Vector256<sbyte>>(current);
		Span<Vector256<short>> currentShorts = MemoryMarshal.Cast<byte, Vector256<short>>(current);
		Span<Vector256<int>> currentInts = MemoryMarshal.Cast<byte, Vector256<int>>(current);
		Span<Vector256<long>> currentLongs = MemoryMarshal.Cast<byte, Vector256<long>>(current);
		Span<Vector256<float>> currentFloats = MemoryMarshal.Cast<byte, Vector256<float>>(current);
		Span<Vector256<double>> currentDoubles = MemoryMarshal.Cast<byte, Vector256<double>>(current);
		// previous is indexed with the same i as current, so it must hold at least as many whole
		// vectors, or the span indexer throws.
		Span<Vector256<sbyte>> previousSBytes = MemoryMarshal.Cast<byte, Vector256<sbyte>>(previous);
		Span<Vector256<short>> previousShorts = MemoryMarshal.Cast<byte, Vector256<short>>(previous);
		Span<Vector256<int>> previousInts = MemoryMarshal.Cast<byte, Vector256<int>>(previous);
		Span<Vector256<long>> previousLongs = MemoryMarshal.Cast<byte, Vector256<long>>(previous);
		Span<Vector256<float>> previousFloats = MemoryMarshal.Cast<byte, Vector256<float>>(previous);
		Span<Vector256<double>> previousDoubles = MemoryMarshal.Cast<byte, Vector256<double>>(previous);

		ComparisonOperator comparison = entry.Kind;
		// IsEnabled is read as the switch that drops float and double matches whose text uses
		// exponent notation; the integer branches ignore it.
		bool skipExponent = entry.IsEnabled;
		switch (entry.ValueKind)
		{
			// Value kinds without a branch queue nothing.
			default:
				return;

			case ValueKind.ByteHex:
			case ValueKind.Byte:
			{
				//	unsigned bytes are compared as signed ones after flipping the sign bit
				Vector256<sbyte> bias = Vector256.Create(sbyte.MinValue);
				// XOR with 128 maps unsigned order onto signed order: 200 becomes 72 and 10
				// becomes -118, so 200 > 10 still holds as 72 > -118. Adding the -128 bias to each
				// lane does the same to the memory bytes, since the add wraps and flips only the
				// top bit.
				Vector256<sbyte> value = Vector256.Create((sbyte)((byte)entry.Value ^ 128));
				Vector256<sbyte> maximum = Vector256.Create((sbyte)((byte)entry.MaxValue ^ 128));
				for (int i = 0; i < currentSBytes.Length; i++)
				{
					// The biased vectors exist only for the comparison; the queued value is read
					// from the untouched currentBytes view, so it keeps its unsigned meaning.
					int mask = CompareUnsignedBytes256(value, Avx2.Add(currentSBytes[i], bias), Avx2.Add(previousSBytes[i], bias), comparison, maximum);
					// A zero mask means no lane matched, so the per-lane walk is skipped.
					if (mask == 0)
						continue;
					// Starting at the lowest set bit skips leading lanes that cannot match; here
					// each of the 32 mask bits stands for one byte lane, and the address is the
					// base plus byte offset i*32+j.
					for (int j = BitOps.CountTrailingZeros(mask); j < Vector256<sbyte>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j))
							results.Enqueue(new Match2 { Address = baseAddress + i * Vector256<sbyte>.Count + j, Value = currentBytes[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.SByte:
			{
				Vector256<sbyte> value = Vector256.Create((sbyte)entry.Value);
				Vector256<sbyte> maximum = Vector256.Create((sbyte)entry.MaxValue);
				for (int i = 0; i < currentSBytes.Length; i++)
				{
					// Signed bytes need no bias and are compared directly.
					int mask = CompareSignedBytes256(value, currentSBytes[i], previousSBytes[i], comparison, maximum);
					if (mask == 0)
						continue;
					for (int j = BitOps.CountTrailingZeros(mask); j < Vector256<sbyte>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j))
							results.Enqueue(new Match2 { Address = baseAddress + i * Vector256<sbyte>.Count + j, Value = currentSBytes[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.Int16Hex:
			case ValueKind.Int16:
			{
				Vector256<short> value = Vector256.Create((short)entry.Value);
				Vector256<short> maximum = Vector256.Create((short)entry.MaxValue);
				for (int i = 0; i < currentShorts.Length; i++)
				{
					int mask = CompareShorts256(value, currentShorts[i], previousShorts[i], comparison, maximum);
					if (mask == 0)
						continue;
					// The mask holds one bit per byte, so 16-bit lane j is tested at bit j*2 and
					// the walk starts at the trailing zero count halved; e.g. a mask of 0x30 has
					// four trailing zeros, starts at lane 2, and that lane's address is base +
					// (i*16+2)*2.
					for (int j = BitOps.CountTrailingZeros(mask) / 2; j < Vector256<short>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j * 2))
							results.Enqueue(new Match2 { Address = baseAddress + (i * Vector256<short>.Count + j) * 2, Value = currentShorts[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.UInt16:
			{
				// Same sign-bit flip as the byte branch at 16 bits: 0 becomes -32768 and 65535
				// becomes 32767, keeping unsigned order under signed compares.
				Vector256<short> bias = Vector256.Create(short.MinValue);
				Vector256<short> value = Vector256.Create((short)((ushort)entry.Value ^ 32768));
				Vector256<short> maximum = Vector256.Create((short)((ushort)entry.MaxValue ^ 32768));
				for (int i = 0; i < currentShorts.Length; i++)
				{
					int mask = CompareInt16Mask(value, Avx2.Add(currentShorts[i], bias), Avx2.Add(previousShorts[i], bias), comparison, maximum);
					if (mask == 0)
						continue;
					for (int j = BitOps.CountTrailingZeros(mask) / 2; j < Vector256<short>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j * 2))
							results.Enqueue(new Match2 { Address = baseAddress + (i * Vector256<short>.Count + j) * 2, Value = (ushort)currentShorts[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.Int32Hex:
			case ValueKind.Int32:
			// Bits values go through the same signed 32-bit compare as Int32.
			case ValueKind.Bits:
			{
				Vector256<int> value = Vector256.Create((int)entry.Value);
				Vector256<int> maximum = Vector256.Create((int)entry.MaxValue);
				for (int i = 0; i < currentInts.Length; i++)
				{
					int mask = CompareInt32Mask(value, currentInts[i], previousInts[i], comparison, maximum);
					if (mask == 0)
						continue;
					// Each int lane covers four mask bits, so lane j is read at bit j*4 and the
					// walk starts at the trailing zero count divided by four.
					for (int j = BitOps.CountTrailingZeros(mask) / 4; j < Vector256<int>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j * 4))
							results.Enqueue(new Match2 { Address = baseAddress + (i * Vector256<int>.Count + j) * 4, Value = currentInts[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.UInt32:
			{
				Vector256<int> bias = Vector256.Create(int.MinValue);
				// Value and maximum are flipped with the top bit, matching the biased lanes, so
				// unsigned order survives the signed compare.
				Vector256<int> value = Vector256.Create((int)(uint)entry.Value ^ int.MinValue);
				Vector256<int> maximum = Vector256.Create((int)((uint)entry.MaxValue ^ 2147483648u));
				for (int i = 0; i < currentInts.Length; i++)
				{
					// Only the compare sees biased lanes; the queued value reinterprets the
					// original lane as uint, so all bits set is reported as 4294967295 rather than
					// -1.
					int mask = CompareInt32MaskAlternate(value, Avx2.Add(currentInts[i], bias), Avx2.Add(previousInts[i], bias), comparison, maximum);
					if (mask == 0)
						continue;
					for (int j = BitOps.CountTrailingZeros(mask) / 4; j < Vector256<int>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j * 4))
							results.Enqueue(new Match2 { Address = baseAddress + (i * Vector256<int>.Count + j) * 4, Value = (uint)currentInts[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.Int64Hex:
			case ValueKind.Int64:
			{
				Vector256<long> value = Vector256.Create((long)entry.Value);
				Vector256<long> maximum = Vector256.Create((long)entry.MaxValue);
				for (int i = 0; i < currentLongs.Length; i++)
				{
					int mask = CompareInt64Mask(value, currentLongs[i], previousLongs[i], comparison, maximum);
					if (mask == 0)
						continue;
					// Four 64-bit lanes per vector, eight mask bits each, so lane j is tested at
					// bit j*8.
					for (int j = BitOps.CountTrailingZeros(mask) / 8; j < Vector256<long>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j * 8))
							results.Enqueue(new Match2 { Address = baseAddress + (i * Vector256<long>.Count + j) * 8, Value = currentLongs[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.UInt64:
			{
				Vector256<long> bias = Vector256.Create(long.MinValue);
				// The 64-bit flip maps 0 to long.MinValue and ulong.MaxValue to long.MaxValue.
				Vector256<long> value = Vector256.Create((long)(ulong)entry.Value ^ long.MinValue);
				Vector256<long> maximum = Vector256.Create((long)((ulong)entry.MaxValue ^ 9223372036854775808ul));
				for (int i = 0; i < currentLongs.Length; i++)
				{
					int mask = CompareLongs(value, Avx2.Add(currentLongs[i], bias), Avx2.Add(previousLongs[i], bias), comparison, maximum);
					if (mask == 0)
						continue;
					for (int j = BitOps.CountTrailingZeros(mask) / 8; j < Vector256<long>.Count; j++)
					{
						if (BitOps.IsBitSet(mask, j * 8))
							results.Enqueue(new Match2 { Address = baseAddress + (i * Vector256<long>.Count + j) * 8, Value = (ulong)currentLongs[i].GetElement(j), ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.Float:
			{
				// Target and upper values are converted to float before broadcasting, so the
				// filter compares at float precision.
				Vector256<float> value = Vector256.Create((float)entry.Value);
				Vector256<float> maximum = Vector256.Create((float)entry.MaxValue);
				for (int i = 0; i < currentFloats.Length; i++)
				{
					int mask = CompareFloats(value, currentFloats[i], previousFloats[i], comparison, maximum);
					if (mask == 0)
						continue;
					for (int j = BitOps.CountTrailingZeros(mask) / 4; j < Vector256<float>.Count; j++)
					{
						if (!BitOps.IsBitSet(mask, j))
							continue;
						// Formatting allocates a string, so the check runs only on lanes that
						// already passed the vector compare; with skipping on, 0.00001f prints as
						// 1E-05 and is dropped while 0.0001f prints as 0.0001 and is kept.
						float element = currentFloats[i].GetElement(j);
						//	values that only print in exponent notation can be skipped
						if (skipExponent && element.ToString(CultureInfo.InvariantCulture).AsSpan().IndexOf('E') >= 0)
							continue;
						// i*8*4 + j*4 equals the float's byte offset in the block, the same
						// address the integer branches compute as (i*Count+j)*size.
						results.Enqueue(new Match2 { Address = baseAddress + i * Vector256<float>.Count * 4 + j * 4, Value = element, ValueKind = entry.ValueKind });
					}
				}
				return;
			}

			case ValueKind.Double:
			{
				// Doubles are filtered like floats, with 8-byte lanes, double precision and the
				// same exponent-notation skip.
				Vector256<double> value = Vector256.Create((double)entry.Value);
				Vector256<double> maximum = Vector256.Create((double)entry.MaxValue);
				for (int i = 0; i < currentDoubles.Length; i++)
				{
					int mask = CompareDoubles(value, currentDoubles[i], previousDoubles[i], comparison, maximum);
					if (mask == 0)
						continue;
					for (int j = BitOps.CountTrailingZeros(mask) / 8; j < Vector256<double>.Count; j++)
					{
						if (!BitOps.IsBitSet(mask, j))
							continue;
						double element = currentDoubles[i].GetElement(j);
						// Invariant culture keeps the formatted text independent of the user's
						// locale settings.
						if (skipExponent && element.ToString(CultureInfo.InvariantCulture).AsSpan().IndexOf('E') >= 0)
							continue;
						// Each vector advances the address by 32 bytes and each lane by 8.
						results.Enqueue(new Match2 { Address = baseAddress + i * Vector256<double>.Count * 8 + j * 8, Value = element, ValueKind = entry.ValueKind });
					}
				}
				return;
			}
		}
	}

	/// <summary>Determine if a new value match the comparison.</summary>
	private static bool MatchByte(byte value, byte newValue, byte oldValue, ComparisonOperator comparison, byte maxValue)
	{
		// Byte arithmetic is done in int, so oldValue - value and oldValue + value do not wrap:
		// with oldValue 250, IncreasedBy 10 needs newValue 260, which no byte holds, so it fails.
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan: return newValue > value;
			case ComparisonOperator.Changed: return newValue != oldValue;
			case ComparisonOperator.Decreased: return newValue < oldValue;
			case ComparisonOperator.DecreasedBy: return newValue == oldValue - value;
			case ComparisonOperator.ExactValue: return newValue == value;
			case ComparisonOperator.Increased: return newValue > oldValue;
			case ComparisonOperator.IncreasedBy: return newValue == oldValue + value;
			case ComparisonOperator.SmallerThan: return newValue < value;
			case ComparisonOperator.Unchanged: return newValue == oldValue;
			case ComparisonOperator.ValueBetween: return newValue >= value && newValue <= maxValue;
			case ComparisonOperator.NotEqual: return newValue != value;
			// oldValue - oldValue is always 0, so Realistic accepts newValue from 0 to twice
			// oldValue; e.g. oldValue 50 accepts 0 through 100, and oldValue 200 gives 400, which
			// covers every byte.
			case ComparisonOperator.Realistic: return newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.RealisticChanged: return newValue != oldValue && newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			// Custom and any operator not listed never match.
			case ComparisonOperator.Custom:
			default: return false;
		}
	}

	/// <summary>Determine if a new value match the comparison.</summary>
	private static bool MatchSByte(sbyte value, sbyte newValue, sbyte oldValue, ComparisonOperator comparison, sbyte maxValue)
	{
		// Same rules as MatchByte over the signed range; Realistic's range 0 to 2*oldValue is
		// empty for a negative oldValue, e.g. -10 gives 0 to -20, so such values never match it.
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan: return newValue > value;
			case ComparisonOperator.Changed: return newValue != oldValue;
			case ComparisonOperator.Decreased: return newValue < oldValue;
			// A negative value turns DecreasedBy into a rise: oldValue 5 with value -3 needs
			// newValue 8.
			case ComparisonOperator.DecreasedBy: return newValue == oldValue - value;
			case ComparisonOperator.ExactValue: return newValue == value;
			case ComparisonOperator.Increased: return newValue > oldValue;
			case ComparisonOperator.IncreasedBy: return newValue == oldValue + value;
			case ComparisonOperator.SmallerThan: return newValue < value;
			case ComparisonOperator.Unchanged: return newValue == oldValue;
			case ComparisonOperator.ValueBetween: return newValue >= value && newValue <= maxValue;
			case ComparisonOperator.NotEqual: return newValue != value;
			case ComparisonOperator.Realistic: return newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.RealisticChanged: return newValue != oldValue && newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.Custom:
			default: return false;
		}
	}

	/// <summary>Determine if a new value match the comparison.</summary>
	private static bool MatchInt16(short value, short newValue, short oldValue, ComparisonOperator comparison, short maxValue)
	{
		// Arithmetic is again promoted to int: oldValue 32767 IncreasedBy 1 needs 32768, outside
		// the short range, so no wrapped value matches.
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan: return newValue > value;
			case ComparisonOperator.Changed: return newValue != oldValue;
			case ComparisonOperator.Decreased: return newValue < oldValue;
			case ComparisonOperator.DecreasedBy: return newValue == oldValue - value;
			case ComparisonOperator.ExactValue: return newValue == value;
			case ComparisonOperator.Increased: return newValue > oldValue;
			case ComparisonOperator.IncreasedBy: return newValue == oldValue + value;
			case ComparisonOperator.SmallerThan: return newValue < value;
			case ComparisonOperator.Unchanged: return newValue == oldValue;
			case ComparisonOperator.ValueBetween: return newValue >= value && newValue <= maxValue;
			case ComparisonOperator.NotEqual: return newValue != value;
			case ComparisonOperator.Realistic: return newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.RealisticChanged: return newValue != oldValue && newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.Custom:
			default: return false;
		}
	}

	/// <summary>Determine if a new value match the comparison.</summary>
	private static bool MatchUInt16(ushort value, ushort newValue, ushort oldValue, ComparisonOperator comparison, ushort maxValue)
	{
		// DecreasedBy with oldValue 3 and value 5 needs -2, which no ushort equals, so decreases
		// past zero never match.
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan: return newValue > value;
			case ComparisonOperator.Changed: return newValue != oldValue;
			case ComparisonOperator.Decreased: return newValue < oldValue;
			case ComparisonOperator.DecreasedBy: return newValue == oldValue - value;
			case ComparisonOperator.ExactValue: return newValue == value;
			case ComparisonOperator.Increased: return newValue > oldValue;
			case ComparisonOperator.IncreasedBy: return newValue == oldValue + value;
			case ComparisonOperator.SmallerThan: return newValue < value;
			case ComparisonOperator.Unchanged: return newValue == oldValue;
			case ComparisonOperator.ValueBetween: return newValue >= value && newValue <= maxValue;
			case ComparisonOperator.NotEqual: return newValue != value;
			// Realistic accepts 0 through 2*oldValue in int; e.g. oldValue 40000 allows up to
			// 80000, which covers every ushort.
			case ComparisonOperator.Realistic: return newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.RealisticChanged: return newValue != oldValue && newValue >= oldValue - oldValue && newValue <= oldValue + oldValue;
			case ComparisonOperator.Custom:
			default: return false;
		}
	}
}
