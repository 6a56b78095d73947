/*
 * The compare helpers, called by the other VectorComparer parts, for the remaining lane types:
 * 32- and 64-bit integers and floats in 128-bit vectors, and unsigned 64-bit, float and
 * double lanes in 256-bit vectors. Each follows the sequences of its neighbours (CompareSignedShorts,
 * CompareUnsignedInts, CompareInt64Mask, CompareDoubles128) operator for operator.
 */
using App;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

internal static partial class VectorComparer
{
	/// <summary>
	/// Four signed 32-bit lanes; the mask has one bit per byte, so lane j sets bits 4j to 4j+3.
	/// </summary>
	private static int CompareInt32Vectors(Vector128<int> value, Vector128<int> current, Vector128<int> previous, ComparisonOperator comparison, Vector128<int> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Sse2.MoveMask(Sse2.CompareGreaterThan(current, value).AsByte());
			case ComparisonOperator.Changed:
				return ~Sse2.MoveMask(Sse2.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.Decreased:
				return Sse2.MoveMask(Sse2.CompareGreaterThan(previous, current).AsByte());
			case ComparisonOperator.DecreasedBy:
				return Sse2.MoveMask(Sse2.CompareEqual(current, Sse2.Subtract(previous, value)).AsByte());
			case ComparisonOperator.ExactValue:
				return Sse2.MoveMask(Sse2.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Increased:
				return Sse2.MoveMask(Sse2.CompareGreaterThan(current, previous).AsByte());
			case ComparisonOperator.IncreasedBy:
				return Sse2.MoveMask(Sse2.CompareEqual(current, Sse2.Add(previous, value)).AsByte());
			case ComparisonOperator.SmallerThan:
				return Sse2.MoveMask(Sse2.CompareGreaterThan(value, current).AsByte());
			case ComparisonOperator.Unchanged:
				return Sse2.MoveMask(Sse2.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.ValueBetween:
				return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse2.CompareGreaterThan(value, current), Sse2.CompareGreaterThan(current, upperValue)), Vector128<int>.AllBitsSet).AsByte());
			case ComparisonOperator.NotEqual:
				return ~Sse2.MoveMask(Sse2.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Realistic:
				return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(current, Sse2.Subtract(previous, value)), Sse2.CompareGreaterThan(Sse2.Add(previous, value), current)).AsByte());
			case ComparisonOperator.RealisticChanged:
				return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(current, previous), Sse2.And(Sse2.CompareGreaterThan(current, Sse2.Subtract(previous, value)), Sse2.CompareGreaterThan(Sse2.Add(previous, value), current))).AsByte());
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Two signed 64-bit lanes with eight mask bits each (SSE4.2 for the 64-bit greater-than).
	/// </summary>
	private static int CompareInt64Vectors(Vector128<long> value, Vector128<long> current, Vector128<long> previous, ComparisonOperator comparison, Vector128<long> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(current, value).AsByte());
			case ComparisonOperator.Changed:
				return ~Sse2.MoveMask(Sse41.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.Decreased:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(previous, current).AsByte());
			case ComparisonOperator.DecreasedBy:
				return Sse2.MoveMask(Sse41.CompareEqual(current, Sse2.Subtract(previous, value)).AsByte());
			case ComparisonOperator.ExactValue:
				return Sse2.MoveMask(Sse41.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Increased:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(current, previous).AsByte());
			case ComparisonOperator.IncreasedBy:
				return Sse2.MoveMask(Sse41.CompareEqual(current, Sse2.Add(previous, value)).AsByte());
			case ComparisonOperator.SmallerThan:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(value, current).AsByte());
			case ComparisonOperator.Unchanged:
				return Sse2.MoveMask(Sse41.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.ValueBetween:
				return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse42.CompareGreaterThan(value, current), Sse42.CompareGreaterThan(current, upperValue)), Vector128<long>.AllBitsSet).AsByte());
			case ComparisonOperator.NotEqual:
				return ~Sse2.MoveMask(Sse41.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Realistic:
				return Sse2.MoveMask(Sse2.And(Sse42.CompareGreaterThan(current, Sse2.Subtract(previous, value)), Sse42.CompareGreaterThan(Sse2.Add(previous, value), current)).AsByte());
			case ComparisonOperator.RealisticChanged:
				return Sse2.MoveMask(Sse2.AndNot(Sse41.CompareEqual(current, previous), Sse2.And(Sse42.CompareGreaterThan(current, Sse2.Subtract(previous, value)), Sse42.CompareGreaterThan(Sse2.Add(previous, value), current))).AsByte());
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Unsigned 64-bit lanes whose sign bits the caller flipped; like CompareUnsignedInts, a target
	/// computed from previous and value is flipped back into that order before the compare.
	/// </summary>
	private static int CompareUInt64Vectors(Vector128<long> value, Vector128<long> current, Vector128<long> previous, ComparisonOperator comparison, Vector128<long> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(current, value).AsByte());
			case ComparisonOperator.Changed:
				return ~Sse2.MoveMask(Sse41.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.Decreased:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(previous, current).AsByte());
			case ComparisonOperator.DecreasedBy:
				return Sse2.MoveMask(Sse41.CompareEqual(current, Sse2.Xor(Sse2.Subtract(previous, value), Vector128.Create(long.MinValue))).AsByte());
			case ComparisonOperator.ExactValue:
				return Sse2.MoveMask(Sse41.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Increased:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(current, previous).AsByte());
			case ComparisonOperator.IncreasedBy:
				return Sse2.MoveMask(Sse41.CompareEqual(current, Sse2.Xor(Sse2.Add(previous, value), Vector128.Create(long.MinValue))).AsByte());
			case ComparisonOperator.SmallerThan:
				return Sse2.MoveMask(Sse42.CompareGreaterThan(value, current).AsByte());
			case ComparisonOperator.Unchanged:
				return Sse2.MoveMask(Sse41.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.ValueBetween:
				return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse42.CompareGreaterThan(value, current), Sse42.CompareGreaterThan(current, upperValue)), Vector128<long>.AllBitsSet).AsByte());
			case ComparisonOperator.NotEqual:
				return ~Sse2.MoveMask(Sse41.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Realistic:
				return Sse2.MoveMask(Sse2.And(Sse42.CompareGreaterThan(current, Sse2.Xor(Sse2.Subtract(previous, value), Vector128.Create(long.MinValue))), Sse42.CompareGreaterThan(Sse2.Xor(Sse2.Add(previous, value), Vector128.Create(long.MinValue)), current)).AsByte());
			case ComparisonOperator.RealisticChanged:
				return Sse2.MoveMask(Sse2.AndNot(Sse41.CompareEqual(current, previous), Sse2.And(Sse42.CompareGreaterThan(current, Sse2.Xor(Sse2.Subtract(previous, value), Vector128.Create(long.MinValue))), Sse42.CompareGreaterThan(Sse2.Xor(Sse2.Add(previous, value), Vector128.Create(long.MinValue)), current))).AsByte());
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Four float lanes; MoveMask takes one sign bit per lane, so lane j is bit j.
	/// </summary>
	private static int CompareSingleVectors(Vector128<float> value, Vector128<float> current, Vector128<float> previous, ComparisonOperator comparison, Vector128<float> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Sse.MoveMask(Sse.CompareGreaterThan(current, value));
			case ComparisonOperator.Changed:
				return ~Sse.MoveMask(Sse.CompareEqual(current, previous));
			case ComparisonOperator.Decreased:
				return Sse.MoveMask(Sse.CompareGreaterThan(previous, current));
			case ComparisonOperator.DecreasedBy:
				return Sse.MoveMask(Sse.CompareEqual(current, Sse.Subtract(previous, value)));
			case ComparisonOperator.ExactValue:
				return Sse.MoveMask(Sse.CompareEqual(current, value));
			case ComparisonOperator.Increased:
				return Sse.MoveMask(Sse.CompareGreaterThan(current, previous));
			case ComparisonOperator.IncreasedBy:
				return Sse.MoveMask(Sse.CompareEqual(current, Sse.Add(previous, value)));
			case ComparisonOperator.SmallerThan:
				return Sse.MoveMask(Sse.CompareGreaterThan(value, current));
			case ComparisonOperator.Unchanged:
				return Sse.MoveMask(Sse.CompareEqual(current, previous));
			case ComparisonOperator.ValueBetween:
				return Sse.MoveMask(Sse.And(Sse.CompareGreaterThanOrEqual(current, value), Sse.CompareGreaterThanOrEqual(upperValue, current)));
			case ComparisonOperator.NotEqual:
				return ~Sse.MoveMask(Sse.CompareEqual(current, value));
			case ComparisonOperator.Realistic:
				return Sse.MoveMask(Sse.And(Sse.CompareGreaterThan(current, Sse.Subtract(previous, value)), Sse.CompareGreaterThan(Sse.Add(previous, value), current)));
			case ComparisonOperator.RealisticChanged:
				return Sse.MoveMask(Sse.AndNot(Sse.CompareEqual(current, previous), Sse.And(Sse.CompareGreaterThan(current, Sse.Subtract(previous, value)), Sse.CompareGreaterThan(Sse.Add(previous, value), current))));
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Unsigned 64-bit lanes biased by the caller, as CompareInt32MaskAlternate does for 32 bits:
	/// eight mask bits per lane, so lane j is tested at bit 8j.
	/// </summary>
	private static int CompareLongs(Vector256<long> value, Vector256<long> current, Vector256<long> previous, ComparisonOperator comparison, Vector256<long> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Avx2.MoveMask(Avx2.CompareGreaterThan(current, value).AsByte());
			case ComparisonOperator.Changed:
				return ~Avx2.MoveMask(Avx2.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.Decreased:
				return Avx2.MoveMask(Avx2.CompareGreaterThan(previous, current).AsByte());
			case ComparisonOperator.DecreasedBy:
				return Avx2.MoveMask(Avx2.CompareEqual(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(long.MinValue))).AsByte());
			case ComparisonOperator.ExactValue:
				return Avx2.MoveMask(Avx2.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Increased:
				return Avx2.MoveMask(Avx2.CompareGreaterThan(current, previous).AsByte());
			case ComparisonOperator.IncreasedBy:
				return Avx2.MoveMask(Avx2.CompareEqual(current, Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(long.MinValue))).AsByte());
			case ComparisonOperator.SmallerThan:
				return Avx2.MoveMask(Avx2.CompareGreaterThan(value, current).AsByte());
			case ComparisonOperator.Unchanged:
				return Avx2.MoveMask(Avx2.CompareEqual(current, previous).AsByte());
			case ComparisonOperator.ValueBetween:
				return Avx2.MoveMask(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(value, current), Avx2.CompareGreaterThan(current, upperValue)), Vector256<long>.AllBitsSet).AsByte());
			case ComparisonOperator.NotEqual:
				return ~Avx2.MoveMask(Avx2.CompareEqual(current, value).AsByte());
			case ComparisonOperator.Realistic:
				return Avx2.MoveMask(Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(long.MinValue))), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(long.MinValue)), current)).AsByte());
			case ComparisonOperator.RealisticChanged:
				return Avx2.MoveMask(Avx2.AndNot(Avx2.CompareEqual(current, previous), Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(long.MinValue))), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(long.MinValue)), current))).AsByte());
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Eight float lanes; MoveMask takes one sign bit per lane, so lane j is bit j.
	/// </summary>
	private static int CompareFloats(Vector256<float> value, Vector256<float> current, Vector256<float> previous, ComparisonOperator comparison, Vector256<float> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Avx.MoveMask(Avx.CompareGreaterThan(current, value));
			case ComparisonOperator.Changed:
				return ~Avx.MoveMask(Avx.CompareEqual(current, previous));
			case ComparisonOperator.Decreased:
				return Avx.MoveMask(Avx.CompareGreaterThan(previous, current));
			case ComparisonOperator.DecreasedBy:
				return Avx.MoveMask(Avx.CompareEqual(current, Avx.Subtract(previous, value)));
			case ComparisonOperator.ExactValue:
				return Avx.MoveMask(Avx.CompareEqual(current, value));
			case ComparisonOperator.Increased:
				return Avx.MoveMask(Avx.CompareGreaterThan(current, previous));
			case ComparisonOperator.IncreasedBy:
				return Avx.MoveMask(Avx.CompareEqual(current, Avx.Add(previous, value)));
			case ComparisonOperator.SmallerThan:
				return Avx.MoveMask(Avx.CompareGreaterThan(value, current));
			case ComparisonOperator.Unchanged:
				return Avx.MoveMask(Avx.CompareEqual(current, previous));
			case ComparisonOperator.ValueBetween:
				return Avx.MoveMask(Avx.And(Avx.CompareGreaterThanOrEqual(current, value), Avx.CompareGreaterThanOrEqual(upperValue, current)));
			case ComparisonOperator.NotEqual:
				return ~Avx.MoveMask(Avx.CompareEqual(current, value));
			case ComparisonOperator.Realistic:
				return Avx.MoveMask(Avx.And(Avx.CompareGreaterThan(current, Avx.Subtract(previous, value)), Avx.CompareGreaterThan(Avx.Add(previous, value), current)));
			case ComparisonOperator.RealisticChanged:
				return Avx.MoveMask(Avx.AndNot(Avx.CompareEqual(current, previous), Avx.And(Avx.CompareGreaterThan(current, Avx.Subtract(previous, value)), Avx.CompareGreaterThan(Avx.Add(previous, value), current))));
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}

	/// <summary>
	/// Four double lanes; MoveMask takes one sign bit per lane, so lane j is bit j.
	/// </summary>
	private static int CompareDoubles(Vector256<double> value, Vector256<double> current, Vector256<double> previous, ComparisonOperator comparison, Vector256<double> upperValue)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return Avx.MoveMask(Avx.CompareGreaterThan(current, value));
			case ComparisonOperator.Changed:
				return ~Avx.MoveMask(Avx.CompareEqual(current, previous));
			case ComparisonOperator.Decreased:
				return Avx.MoveMask(Avx.CompareGreaterThan(previous, current));
			case ComparisonOperator.DecreasedBy:
				return Avx.MoveMask(Avx.CompareEqual(current, Avx.Subtract(previous, value)));
			case ComparisonOperator.ExactValue:
				return Avx.MoveMask(Avx.CompareEqual(current, value));
			case ComparisonOperator.Increased:
				return Avx.MoveMask(Avx.CompareGreaterThan(current, previous));
			case ComparisonOperator.IncreasedBy:
				return Avx.MoveMask(Avx.CompareEqual(current, Avx.Add(previous, value)));
			case ComparisonOperator.SmallerThan:
				return Avx.MoveMask(Avx.CompareGreaterThan(value, current));
			case ComparisonOperator.Unchanged:
				return Avx.MoveMask(Avx.CompareEqual(current, previous));
			case ComparisonOperator.ValueBetween:
				return Avx.MoveMask(Avx.And(Avx.CompareGreaterThanOrEqual(current, value), Avx.CompareGreaterThanOrEqual(upperValue, current)));
			case ComparisonOperator.NotEqual:
				return ~Avx.MoveMask(Avx.CompareEqual(current, value));
			case ComparisonOperator.Realistic:
				return Avx.MoveMask(Avx.And(Avx.CompareGreaterThan(current, Avx.Subtract(previous, value)), Avx.CompareGreaterThan(Avx.Add(previous, value), current)));
			case ComparisonOperator.RealisticChanged:
				return Avx.MoveMask(Avx.AndNot(Avx.CompareEqual(current, previous), Avx.And(Avx.CompareGreaterThan(current, Avx.Subtract(previous, value)), Avx.CompareGreaterThan(Avx.Add(previous, value), current))));
			case ComparisonOperator.Custom:
			default:
				return 0;
		}
	}
}
