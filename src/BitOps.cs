/*
 * Provides inlined bit tests and a trailing-zero count. The count uses the CPU instruction when it
 * is available and a 32-entry lookup table otherwise, and both paths return 32 for zero.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Intrinsics.X86;

internal static class BitOps
{
	private static ReadOnlySpan<byte> TrailingZeroTable()
	{
		return new byte[]
		{
			0,
			1,
			28,
			2,
			29,
			14,
			24,
			3,
			30,
			22,
			20,
			15,
			25,
			17,
			4,
			8,
			31,
			27,
			13,
			23,
			21,
			19,
			16,
			7,
			26,
			12,
			18,
			6,
			11,
			5,
			10,
			9
		};
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsBitSet(int value, int bit)
	{
		// C# masks the shift count to five bits, so asking for bit 32 tests bit 0.
		return (value & (1 << bit)) != 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static int CountTrailingZeros(int value)
	{
		return CountTrailingZeros((uint)value);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static int CountTrailingZeros(uint value)
	{
		if (Bmi1.IsSupported)
		{
			return (int)Bmi1.TrailingZeroCount(value);
		}
		if (value == 0)
		{
			return 32;
		}
		ref byte table = ref MemoryMarshal.GetReference(TrailingZeroTable());
		// value & -value keeps only the lowest set bit. Multiplying by the constant and shifting
		// right by 27 leaves an index from 0 to 31 into the table.
		return Unsafe.AddByteOffset(ref table, (nint)((uint)(((long)value & -(long)value) * 125613361L) >> 27));
	}
}
