/*
 * Compares one block of freshly read values against a search value, an earlier snapshot of the
 * same block, or a pair of bounds, and packs the per-lane results into an int bitmask. Each
 * routine takes the current block as mem, the earlier block as prev, the search value or step as v
 * and the upper bound as val1, all already in vector form. It switches on the comparison operator
 * to pick one compare sequence. The routines share no state and can be called in any order, and an
 * operator without a vector sequence yields 0, so no lane matches.
 */
using static App.ComparisonOperator;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using App;

    static partial class VectorComparer
    {
        /// <summary>
        /// Works on two doubles per call, and MoveMask takes the sign bit of each 64-bit lane, so
        /// only bits 0 and 1 come from a comparison. Example: mem = {5.0, 2.0} and v = {3.0, 3.0}
        /// under BiggerThan give lane 0 true and lane 1 false, so the mask is 1.
        /// </summary>
        private static int CompareDoubles128(Vector128<double> v, Vector128<double> mem, Vector128<double> prev, ComparisonOperator vt, Vector128<double> val1)
        {
            switch (vt)
            {
                case BiggerThan:
                    return Sse2.MoveMask(Sse2.CompareGreaterThan(mem, v));
                case Changed:
                    // Double comparisons are ordered, so a lane holding NaN never counts as equal,
                    // and inverting the equality mask reports such a lane as changed.
                    return ~Sse2.MoveMask(Sse2.CompareEqual(mem, prev));
                case Decreased:
                    return Sse2.MoveMask(Sse2.CompareLessThan(mem, prev));
                case DecreasedBy:
                    // Floating-point subtraction rounds, so this exact-equality test hits only
                    // when prev minus v lands on the very same double as mem.
                    return Sse2.MoveMask(Sse2.CompareEqual(mem, Sse2.Subtract(prev, v)));
                case ExactValue:
                    return Sse2.MoveMask(Sse2.CompareEqual(mem, v));
                case Increased:
                    return Sse2.MoveMask(Sse2.CompareGreaterThan(mem, prev));
                case IncreasedBy:
                    return Sse2.MoveMask(Sse2.CompareEqual(mem, Sse2.Add(prev, v)));
                case SmallerThan:
                    return Sse2.MoveMask(Sse2.CompareLessThan(mem, v));
                case Unchanged:
                    return Sse2.MoveMask(Sse2.CompareEqual(mem, prev));
                case ValueBetween:
                    // Both bounds are inclusive: with v = 1.0 and val1 = 10.0, mem = 1.0, mem = 5.0
                    // and mem = 10.0 pass.
                    return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThanOrEqual(mem, v), Sse2.CompareLessThanOrEqual(mem, val1)));
                case NotEqual:
                    return ~Sse2.MoveMask(Sse2.CompareEqual(mem, v));
                case Realistic:
                    // The two range tests are joined with And, so a lane passes only when both
                    // hold.
                    return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(mem, Sse2.Subtract(prev, v)), Sse2.CompareLessThan(mem, Sse2.Add(prev, v))));
                case RealisticChanged:
                    // A lane must differ from prev on top of the Realistic range test, and both
                    // must hold.
                    return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(mem, prev), Sse2.And(Sse2.CompareGreaterThan(mem, Sse2.Subtract(prev, v)), Sse2.CompareLessThan(mem, Sse2.Add(prev, v)))));
                case Custom:
                default:
                    // Custom has no vector sequence here and shares the default result of 0,
                    // meaning no lane matches.
                    return 0;
            }
        }

        /// <summary>
        /// Compares 32 signed bytes at once, and MoveMask packs one bit per byte, so lane i maps to
        /// bit i of the full 32-bit result.
        /// </summary>
        private static int CompareSignedBytes256(Vector256<sbyte> v, Vector256<sbyte> mem, Vector256<sbyte> prev, ComparisonOperator vt, Vector256<sbyte> val1)
        {
            switch (vt)
            {
                case BiggerThan:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(mem, v));
                case Changed:
                    return ~Avx2.MoveMask(Avx2.CompareEqual(mem, prev));
                case Decreased:
                    // AVX2 offers only greater-than for integer compares, so less-than is written
                    // by swapping the operands: prev > mem means the value went down.
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(prev, mem));
                case DecreasedBy:
                    // Integer Add and Subtract wrap without saturating: prev = -120 and v = 10
                    // give 126, so a lane reading 126 counts as decreased by 10.
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, Avx2.Subtract(prev, v)));
                case ExactValue:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, v));
                case Increased:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(mem, prev));
                case IncreasedBy:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, Avx2.Add(prev, v)));
                case SmallerThan:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(v, mem));
                case Unchanged:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, prev));
                case ValueBetween:
                    // Same inclusive range as the double version, v <= mem <= val1, written as
                    // neither v > mem nor mem > val1.
                    return Avx2.MoveMask(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(v, mem), Avx2.CompareGreaterThan(mem, val1)), Vector256<sbyte>.AllBitsSet));
                case NotEqual:
                    return ~Avx2.MoveMask(Avx2.CompareEqual(mem, v));
                case Realistic:
                    return Avx2.MoveMask(Avx2.And(Avx2.CompareGreaterThan(mem, Avx2.Subtract(prev, v)), Avx2.CompareGreaterThan(Avx2.Add(prev, v), mem)));
                case RealisticChanged:
                    return Avx2.MoveMask(Avx2.AndNot(Avx2.CompareEqual(mem, prev), Avx2.And(Avx2.CompareGreaterThan(mem, Avx2.Subtract(prev, v)), Avx2.CompareGreaterThan(Avx2.Add(prev, v), mem))));
                case Custom:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Takes the same sbyte vectors and signed compares as the signed routine, adjusting only
        /// the prev-based targets with i128 in the By and Realistic cases.
        /// </summary>
        private static int CompareUnsignedBytes256(Vector256<sbyte> v, Vector256<sbyte> mem, Vector256<sbyte> prev, ComparisonOperator vt, Vector256<sbyte> val1)
        {
            // Every byte is -128, which is 0x80, so XOR with it flips only the top bit of each
            // byte.
            var i128 = Vector256.Create((sbyte)-128);
            switch (vt)
            {
                case BiggerThan:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(mem, v));
                case Changed:
                    return ~Avx2.MoveMask(Avx2.CompareEqual(mem, prev));
                case Decreased:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(prev, mem));
                case DecreasedBy:
                    // The difference wraps as a byte and then has its top bit flipped before being
                    // compared with mem.
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, Avx2.Xor(Avx2.Subtract(prev, v), i128)));
                case ExactValue:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, v));
                case Increased:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(mem, prev));
                case IncreasedBy:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, Avx2.Xor(Avx2.Add(prev, v), i128)));
                case SmallerThan:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(v, mem));
                case Unchanged:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, prev));
                case ValueBetween:
                    return Avx2.MoveMask(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(v, mem), Avx2.CompareGreaterThan(mem, val1)), Vector256<sbyte>.AllBitsSet));
                case NotEqual:
                    return ~Avx2.MoveMask(Avx2.CompareEqual(mem, v));
                case Realistic:
                    return Avx2.MoveMask(Avx2.And(Avx2.CompareGreaterThan(mem, Avx2.Xor(Avx2.Subtract(prev, v), i128)), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(prev, v), i128), mem)));
                case RealisticChanged:
                    return Avx2.MoveMask(Avx2.AndNot(Avx2.CompareEqual(mem, prev), Avx2.And(Avx2.CompareGreaterThan(mem, Avx2.Xor(Avx2.Subtract(prev, v), i128)), Avx2.CompareGreaterThan(Avx2.Xor(Avx2.Add(prev, v), i128), mem))));
                case Custom:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sixteen 16-bit lanes are compared, and the results are reinterpreted as bytes before
        /// MoveMask, so each lane yields two equal adjacent bits. Example: only lane 0 matching
        /// gives 0b11 = 3, and only lane 2 matching gives 0b110000 = 48.
        /// </summary>
        private static int CompareShorts256(Vector256<short> v, Vector256<short> mem, Vector256<short> prev, ComparisonOperator vt, Vector256<short> val1)
        {
            switch (vt)
            {
                case BiggerThan:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(mem, v).AsByte());
                case Changed:
                    return ~Avx2.MoveMask(Avx2.CompareEqual(mem, prev).AsByte());
                case Decreased:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(prev, mem).AsByte());
                case DecreasedBy:
                    // Shorts wrap as well: prev = -32768 and v = 1 give 32767.
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, Avx2.Subtract(prev, v)).AsByte());
                case ExactValue:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, v).AsByte());
                case Increased:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(mem, prev).AsByte());
                case IncreasedBy:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, Avx2.Add(prev, v)).AsByte());
                case SmallerThan:
                    return Avx2.MoveMask(Avx2.CompareGreaterThan(v, mem).AsByte());
                case Unchanged:
                    return Avx2.MoveMask(Avx2.CompareEqual(mem, prev).AsByte());
                case ValueBetween:
                    // The Or and AndNot run on the 16-bit masks before the byte reinterpretation,
                    // and since each lane mask is all ones or all zeros, the result is the same
                    // either way.
                    return Avx2.MoveMask(Avx2.AndNot(Avx2.Or(Avx2.CompareGreaterThan(v, mem), Avx2.CompareGreaterThan(mem, val1)), Vector256<short>.AllBitsSet).AsByte());
                case NotEqual:
                    return ~Avx2.MoveMask(Avx2.CompareEqual(mem, v).AsByte());
                case Realistic:
                    return Avx2.MoveMask(Avx2.And(Avx2.CompareGreaterThan(mem, Avx2.Subtract(prev, v)), Avx2.CompareGreaterThan(Avx2.Add(prev, v), mem)).AsByte());
                case RealisticChanged:
                    return Avx2.MoveMask(Avx2.AndNot(Avx2.CompareEqual(mem, prev), Avx2.And(Avx2.CompareGreaterThan(mem, Avx2.Subtract(prev, v)), Avx2.CompareGreaterThan(Avx2.Add(prev, v), mem))).AsByte());
                case Custom:
                default:
                    // No lane matches, so callers get an empty mask.
                    return 0;
            }
        }
    }
