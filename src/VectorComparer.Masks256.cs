/*
 * Turns AVX2 comparisons of 256-bit vectors into a 32-bit mask with one bit per byte, for signed
 * 16-, 32- and 64-bit integer lanes. Each method takes the search value, the current and previous
 * readings and an upper bound as vectors of the same lane type. A switch on the comparison
 * operator picks which lane-wise compares and logical combinations run. Every compare yields
 * all-ones or all-zeros per lane, and that result is reinterpreted as bytes so MoveMask can gather
 * each byte's top bit into the result.
 */
using System.Runtime.Intrinsics.X86;
using System.Runtime.Intrinsics;

using static App.ComparisonOperator;

/// <summary>
/// Holds only stateless static helpers. The Avx2 intrinsics throw PlatformNotSupportedException on
/// processors without AVX2, so callers must check Avx2.IsSupported before using them.
/// </summary>
static partial class VectorComparer
{
    /// <summary>
    /// Works on sixteen 16-bit lanes. A matching lane sets two adjacent mask bits, so a match in
    /// lane 0 alone gives 0x3 and a match in lane 15 sets bits 30 and 31. Within this method,
    /// upperValue is read only by ValueBetween.
    /// </summary>
    private static int CompareInt16Mask(Vector256<short> value, Vector256<short> current, Vector256<short> previous, App.ComparisonOperator comparison, Vector256<short> upperValue)
    {
        switch (comparison)
        {
            case BiggerThan:
                // The compare is signed, so a lane holding -1 counts as smaller than 1 rather than
                // as 65535.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, value)));

            case Changed:
                // Inverting the equal mask gives the exact not-equal mask, because the 32 bytes
                // fill all 32 bits. When every lane is equal, MoveMask returns -1 and the result
                // is 0.
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case Decreased:
                // A lane matches only when the new reading is strictly lower. Equal readings match
                // neither Decreased nor Increased.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(previous, current)));

            case DecreasedBy:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(short.MinValue)))));

            case ExactValue:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Increased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, previous)));

            case IncreasedBy:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(short.MinValue)))));

            case SmallerThan:
                // The operands are swapped because AVX2 offers only a greater-than compare, and
                // value > current means current < value.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(value, current)));

            case Unchanged:
                // This is the same mask that Changed inverts, so for every lane the two results
                // are exact complements.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case ValueBetween:
                // Both bounds are inclusive. With value 10 and upperValue 20, lanes holding 10 to
                // 20 match, while 9 and 21 do not. If upperValue is below value, no lane
                // matches.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(value, current), Avx2.CompareGreaterThan(current, upperValue)), Vector256<short>.AllBitsSet)));

            case NotEqual:
                // Works like Changed, but tests against the search value instead of the previous
                // reading.
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Realistic:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(short.MinValue))), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(short.MinValue)), current))));

            case RealisticChanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.CompareEqual(current, previous), Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(short.MinValue))), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(short.MinValue)), current)))));

            default:
                // Any operator without a case marks no bytes, so the caller sees no matches rather
                // than an error.
                return 0;
        }
    }

    /// <summary>
    /// Works on eight 32-bit lanes with four mask bits each. If only lanes 0 and 7 match, the
    /// result is 0xF000000F, which is a negative int.
    /// </summary>
    private static int CompareInt32Mask(Vector256<int> value, Vector256<int> current, Vector256<int> previous, App.ComparisonOperator comparison, Vector256<int> upperValue)
    {
        switch (comparison)
        {
            case BiggerThan:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, value)));

            case Changed:
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case Decreased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(previous, current)));

            case DecreasedBy:
                // Subtract wraps on overflow, so with previous int.MinValue and value 1 the target
                // becomes int.MaxValue.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Subtract(previous, value))));

            case ExactValue:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Increased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, previous)));

            case IncreasedBy:
                // Matches when current equals previous plus value, computed lane-wise with
                // wrapping. With value 5 and previous 100, only lanes now holding 105 match. A
                // negative value turns this into a decrease test.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Add(previous, value))));

            case SmallerThan:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(value, current)));

            case Unchanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case ValueBetween:
                // The bounds are inclusive here as well, with the same rule as the 16-bit case:
                // value 10 and upperValue 20 match 10 to 20.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(value, current), Avx2.CompareGreaterThan(current, upperValue)), Vector256<int>.AllBitsSet)));

            case NotEqual:
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Realistic:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Subtract(previous, value)), Avx2.CompareGreaterThan(Avx2.Add(previous, value), current))));

            case RealisticChanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.CompareEqual(current, previous), Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Subtract(previous, value)), Avx2.CompareGreaterThan(Avx2.Add(previous, value), current)))));

            default:
                return 0;
        }
    }

    /// <summary>
    /// Behaves like CompareInt32Mask for every operator except DecreasedBy, IncreasedBy, Realistic
    /// and RealisticChanged. For those four, the computed target has its sign bit flipped by the
    /// Xor with int.MinValue before the comparison.
    /// </summary>
    private static int CompareInt32MaskAlternate(Vector256<int> value, Vector256<int> current, Vector256<int> previous, App.ComparisonOperator comparison, Vector256<int> upperValue)
    {
        switch (comparison)
        {
            case BiggerThan:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, value)));

            case Changed:
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case Decreased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(previous, current)));

            case DecreasedBy:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(int.MinValue)))));

            case ExactValue:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Increased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, previous)));

            case IncreasedBy:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(int.MinValue)))));

            case SmallerThan:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(value, current)));

            case Unchanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case ValueBetween:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(value, current), Avx2.CompareGreaterThan(current, upperValue)), Vector256<int>.AllBitsSet)));

            case NotEqual:
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Realistic:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(int.MinValue))), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(int.MinValue)), current))));

            case RealisticChanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.CompareEqual(current, previous), Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Xor(Avx2.Subtract(previous, value), Vector256.Create(int.MinValue))), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(previous, value), Vector256.Create(int.MinValue)), current)))));

            default:
                // Operators without a case return 0 here as well.
                return 0;
        }
    }

    /// <summary>
    /// Works on four 64-bit lanes with eight mask bits each, so a match in lane 2 alone gives
    /// 0x00FF0000. CompareGreaterThan on long uses AVX2's signed 64-bit compare.
    /// </summary>
    private static int CompareInt64Mask(Vector256<long> value, Vector256<long> current, Vector256<long> previous, App.ComparisonOperator comparison, Vector256<long> upperValue)
    {
        switch (comparison)
        {
            case BiggerThan:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, value)));

            case Changed:
                // The complement covers all 32 bits here too, so each non-equal 64-bit lane sets
                // exactly its eight bits.
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case Decreased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(previous, current)));

            case DecreasedBy:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Subtract(previous, value))));

            case ExactValue:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Increased:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(current, previous)));

            case IncreasedBy:
                // As in the 32-bit case, Add wraps: previous long.MaxValue plus 1 targets
                // long.MinValue.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, Avx2.Add(previous, value))));

            case SmallerThan:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareGreaterThan(value, current)));

            case Unchanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, previous)));

            case ValueBetween:
                // Both bounds stay inclusive for 64-bit lanes as well.
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(value, current), Avx2.CompareGreaterThan(current, upperValue)), Vector256<long>.AllBitsSet)));

            case NotEqual:
                return ~Avx2.MoveMask(Vector256.AsByte(Avx2.CompareEqual(current, value)));

            case Realistic:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Subtract(previous, value)), Avx2.CompareGreaterThan(Avx2.Add(previous, value), current))));

            case RealisticChanged:
                return Avx2.MoveMask(Vector256.AsByte(Avx2.AndNot(Avx2.CompareEqual(current, previous), Avx2.And(Avx2.CompareGreaterThan(current, Avx2.Subtract(previous, value)), Avx2.CompareGreaterThan(Avx2.Add(previous, value), current)))));

            default:
                // An unhandled operator gives an empty mask for 64-bit lanes too.
                return 0;
        }
    }
}
