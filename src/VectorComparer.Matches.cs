/*
 * Decides whether a new reading meets a search condition, given the user's target value, the
 * reading from the previous scan and, for ranges, an upper bound. One private Matches overload
 * exists per numeric width. Each is a switch over the same ComparisonOperator cases, and overload
 * resolution on the argument types picks the width. MatchesVectorMask runs SSE2 byte comparisons
 * on sixteen signed bytes at once and returns one bit per lane. The methods keep no state, so the
 * change-based operators compare only against whatever previous value the caller passes in.
 */
using App;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

internal static partial class VectorComparer
{
	/// <summary>
	/// Changed, Decreased, Increased and Unchanged ignore target. Only ValueBetween reads
	/// upperBound, so callers may pass any value there for the other operators.
	/// </summary>
	private static bool Matches(int target, int current, int previous, ComparisonOperator comparison, int upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return current > target;
			case ComparisonOperator.Changed:
				return current != previous;
			case ComparisonOperator.Decreased:
				return current < previous;
			case ComparisonOperator.DecreasedBy:
				// The subtraction wraps instead of throwing in the default unchecked context. With
				// previous 10 and target 3, a reading of 7 matches.
				return current == previous - target;
			case ComparisonOperator.ExactValue:
				return current == target;
			case ComparisonOperator.Increased:
				return current > previous;
			case ComparisonOperator.IncreasedBy:
				return current == previous + target;
			case ComparisonOperator.SmallerThan:
				return current < target;
			case ComparisonOperator.Unchanged:
				return current == previous;
			case ComparisonOperator.ValueBetween:
				// Both ends are inclusive, so target 5 with upperBound 10 accepts 5, 10 and
				// everything between. If target is above upperBound, no value matches.
				return current >= target && current <= upperBound;
			case ComparisonOperator.NotEqual:
				return current != target;
			case ComparisonOperator.Realistic:
				// previous - previous is zero, so this accepts readings from 0 up to twice the
				// previous one. With previous 50 it accepts 0 through 100, and with a negative
				// previous it accepts nothing.
				return current >= previous - previous && current <= previous + previous;
			case ComparisonOperator.RealisticChanged:
				// Uses the same window as Realistic but rejects a reading equal to the previous
				// one, so previous 50 with current 50 fails.
				return current != previous && current >= previous - previous && current <= previous + previous;
			default:
				// Any operator not listed here yields no match.
				return false;
		}
	}

	/// <summary>
	/// Follows the same cases as the int overload with unsigned ordering, so every reading is at
	/// least zero.
	/// </summary>
	private static bool Matches(uint target, uint current, uint previous, ComparisonOperator comparison, uint upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return current > target;
			case ComparisonOperator.Changed:
				return current != previous;
			case ComparisonOperator.Decreased:
				return current < previous;
			case ComparisonOperator.DecreasedBy:
				// An unsigned difference wraps below zero. With previous 3 and target 5 it gives
				// 4294967294, so only that reading matches.
				return current == previous - target;
			case ComparisonOperator.ExactValue:
				return current == target;
			case ComparisonOperator.Increased:
				return current > previous;
			case ComparisonOperator.IncreasedBy:
				return current == previous + target;
			case ComparisonOperator.SmallerThan:
				return current < target;
			case ComparisonOperator.Unchanged:
				return current == previous;
			case ComparisonOperator.ValueBetween:
				return current >= target && current <= upperBound;
			case ComparisonOperator.NotEqual:
				return current != target;
			case ComparisonOperator.Realistic:
				// The lower bound is zero, which every uint meets, so only the upper bound of
				// twice previous filters here.
				return current >= previous - previous && current <= previous + previous;
			case ComparisonOperator.RealisticChanged:
				return current != previous && current >= previous - previous && current <= previous + previous;
			default:
				return false;
		}
	}

	/// <summary>
	/// Follows the same cases as the int overload at 64 bits.
	/// </summary>
	private static bool Matches(long target, long current, long previous, ComparisonOperator comparison, long upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return current > target;
			case ComparisonOperator.Changed:
				return current != previous;
			case ComparisonOperator.Decreased:
				return current < previous;
			case ComparisonOperator.DecreasedBy:
				return current == previous - target;
			case ComparisonOperator.ExactValue:
				return current == target;
			case ComparisonOperator.Increased:
				return current > previous;
			case ComparisonOperator.IncreasedBy:
				// previous + target wraps past long.MaxValue in an unchecked context rather than
				// throwing, so a huge target can match a small or negative reading.
				return current == previous + target;
			case ComparisonOperator.SmallerThan:
				return current < target;
			case ComparisonOperator.Unchanged:
				return current == previous;
			case ComparisonOperator.ValueBetween:
				return current >= target && current <= upperBound;
			case ComparisonOperator.NotEqual:
				return current != target;
			case ComparisonOperator.Realistic:
				return current >= previous - previous && current <= previous + previous;
			case ComparisonOperator.RealisticChanged:
				return current != previous && current >= previous - previous && current <= previous + previous;
			default:
				return false;
		}
	}

	/// <summary>
	/// Follows the same cases as the uint overload at 64 bits. Differences and sums wrap modulo
	/// 2^64.
	/// </summary>
	private static bool Matches(ulong target, ulong current, ulong previous, ComparisonOperator comparison, ulong upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return current > target;
			case ComparisonOperator.Changed:
				return current != previous;
			case ComparisonOperator.Decreased:
				return current < previous;
			case ComparisonOperator.DecreasedBy:
				return current == previous - target;
			case ComparisonOperator.ExactValue:
				return current == target;
			case ComparisonOperator.Increased:
				return current > previous;
			case ComparisonOperator.IncreasedBy:
				return current == previous + target;
			case ComparisonOperator.SmallerThan:
				return current < target;
			case ComparisonOperator.Unchanged:
				return current == previous;
			case ComparisonOperator.ValueBetween:
				return current >= target && current <= upperBound;
			case ComparisonOperator.NotEqual:
				return current != target;
			case ComparisonOperator.Realistic:
				return current >= previous - previous && current <= previous + previous;
			case ComparisonOperator.RealisticChanged:
				return current != previous && current >= previous - previous && current <= previous + previous;
			default:
				return false;
		}
	}

	/// <summary>
	/// All tests use exact IEEE comparisons. Any NaN makes every ordered test and == false, so a
	/// NaN reading fails Unchanged, ExactValue and ValueBetween and passes Changed and NotEqual.
	/// </summary>
	private static bool Matches(float target, float current, float previous, ComparisonOperator comparison, float upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return current > target;
			case ComparisonOperator.Changed:
				return current != previous;
			case ComparisonOperator.Decreased:
				return current < previous;
			case ComparisonOperator.DecreasedBy:
				return current == previous - target;
			case ComparisonOperator.ExactValue:
				return current == target;
			case ComparisonOperator.Increased:
				return current > previous;
			case ComparisonOperator.IncreasedBy:
				// This matches only when the rounded float sum equals current exactly, not merely
				// when it is close.
				return current == previous + target;
			case ComparisonOperator.SmallerThan:
				return current < target;
			case ComparisonOperator.Unchanged:
				return current == previous;
			case ComparisonOperator.ValueBetween:
				return current >= target && current <= upperBound;
			case ComparisonOperator.NotEqual:
				return current != target;
			case ComparisonOperator.Realistic:
				return current >= previous - previous && current <= previous + previous;
			case ComparisonOperator.RealisticChanged:
				return current != previous && current >= previous - previous && current <= previous + previous;
			default:
				return false;
		}
	}

	/// <summary>
	/// Follows the same rules as the float overload at double precision. For example, previous 0.1
	/// with target 0.2 does not match a reading of 0.3 under IncreasedBy, because 0.1 + 0.2 rounds
	/// to 0.30000000000000004.
	/// </summary>
	private static bool Matches(double target, double current, double previous, ComparisonOperator comparison, double upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				return current > target;
			case ComparisonOperator.Changed:
				return current != previous;
			case ComparisonOperator.Decreased:
				return current < previous;
			case ComparisonOperator.DecreasedBy:
				return current == previous - target;
			case ComparisonOperator.ExactValue:
				return current == target;
			case ComparisonOperator.Increased:
				return current > previous;
			case ComparisonOperator.IncreasedBy:
				return current == previous + target;
			case ComparisonOperator.SmallerThan:
				return current < target;
			case ComparisonOperator.Unchanged:
				return current == previous;
			case ComparisonOperator.ValueBetween:
				return current >= target && current <= upperBound;
			case ComparisonOperator.NotEqual:
				return current != target;
			case ComparisonOperator.Realistic:
				return current >= previous - previous && current <= previous + previous;
			case ComparisonOperator.RealisticChanged:
				return current != previous && current >= previous - previous && current <= previous + previous;
			default:
				return false;
		}
	}

	/// <summary>
	/// Compares sixteen signed bytes lane by lane. Sse2.MoveMask packs the top bit of each result
	/// byte into bits 0 to 15, so bit i is set when lane i passes. The Sse2 calls throw
	/// PlatformNotSupportedException on hardware where Sse2.IsSupported is false.
	/// </summary>
	private static int MatchesVectorMask(Vector128<sbyte> target, Vector128<sbyte> current, Vector128<sbyte> previous, ComparisonOperator comparison, Vector128<sbyte> upperBound)
	{
		switch (comparison)
		{
			case ComparisonOperator.BiggerThan:
				// CompareGreaterThan and CompareLessThan treat bytes as signed, so 0x80 counts as
				// -128 and sorts below 0x7F.
				return Sse2.MoveMask(Sse2.CompareGreaterThan(current, target));
			case ComparisonOperator.Changed:
				// Inverting the equality mask sets the bits of lanes that differ, but it also sets
				// bits 16 to 31. The result is therefore negative, and only its low 16 bits
				// describe lanes.
				return ~Sse2.MoveMask(Sse2.CompareEqual(current, previous));
			case ComparisonOperator.Decreased:
				return Sse2.MoveMask(Sse2.CompareLessThan(current, previous));
			case ComparisonOperator.DecreasedBy:
				return Sse2.MoveMask(Sse2.CompareEqual(current, Sse2.Xor(Sse2.Subtract(previous, target), Vector128.Create((sbyte)(-128)))));
			case ComparisonOperator.ExactValue:
				return Sse2.MoveMask(Sse2.CompareEqual(current, target));
			case ComparisonOperator.Increased:
				return Sse2.MoveMask(Sse2.CompareGreaterThan(current, previous));
			case ComparisonOperator.IncreasedBy:
				return Sse2.MoveMask(Sse2.CompareEqual(current, Sse2.Xor(Sse2.Add(previous, target), Vector128.Create((sbyte)(-128)))));
			case ComparisonOperator.SmallerThan:
				return Sse2.MoveMask(Sse2.CompareLessThan(current, target));
			case ComparisonOperator.Unchanged:
				return Sse2.MoveMask(Sse2.CompareEqual(current, previous));
			case ComparisonOperator.ValueBetween:
				// Both bounds are inclusive here. Lanes pass unless below target or above
				// upperBound, so target 5 with upperBound 10 passes lanes holding 5 through 10.
				return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse2.CompareGreaterThan(target, current), Sse2.CompareGreaterThan(current, upperBound)), Vector128<sbyte>.AllBitsSet));
			case ComparisonOperator.NotEqual:
				// As with Changed, the inverted mask sets bits 16 to 31, so only the low 16 bits
				// map to lanes.
				return ~Sse2.MoveMask(Sse2.CompareEqual(current, target));
			case ComparisonOperator.Realistic:
				return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(current, Sse2.Xor(Sse2.Subtract(previous, target), Vector128.Create((sbyte)(-128)))), Sse2.CompareLessThan(current, Sse2.Xor(Sse2.Add(previous, target), Vector128.Create((sbyte)(-128))))));
			case ComparisonOperator.RealisticChanged:
				return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(current, previous), Sse2.And(Sse2.CompareGreaterThan(current, Sse2.Xor(Sse2.Subtract(previous, target), Vector128.Create((sbyte)(-128)))), Sse2.CompareLessThan(current, Sse2.Xor(Sse2.Add(previous, target), Vector128.Create((sbyte)(-128)))))));
			default:
				// Zero means that no lane matched.
				return 0;
		}
	}
}
