/*
 * Turns one scan comparison over 128-bit vectors into an integer bitmask, with one method per lane
 * layout: signed bytes, two 16-bit variants and one 32-bit variant. Each method picks an SSE2
 * compare by the ComparisonOperator. loadedValue is current memory, historyValue the previous
 * scan's value, comparedValue the entered value or amount, and loadedMaxValue the upper bound. The
 * resulting all-ones or all-zero lanes are packed with MoveMask, so each byte of the vector gives
 * one bit. The methods share no state and need no call order, and Custom or any operator without a
 * branch yields 0.
 */
using System;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

using App;

/// <summary>
/// SIMD Vector 128
/// </summary>
internal static partial class VectorComparer
{
    /// <summary>
    /// Comparison for vectors that contain 8-bit signed integers.
    /// </summary>
    /// <param name="comparedValue">Value entered for the scan.</param>
    /// <param name="loadedValue">Memory value from memory.</param>
    /// <param name="historyValue">Memory value from previous scan.</param>
    /// <param name="scanCompareType">Scan Compare Type.</param>
    /// <param name="loadedMaxValue">Upper bound of a value-between scan.</param>
    /// <returns>Comparation result in form of bitfield.</returns>
    private static int CompareSBytes(Vector128<sbyte> comparedValue, Vector128<sbyte> loadedValue, Vector128<sbyte> historyValue, ComparisonOperator scanCompareType, Vector128<sbyte> loadedMaxValue)
    {
        // Every branch gives 0 or all ones per 8-bit lane, and MoveMask packs the top bit of the
        // 16 lanes into bits 0–15, so bit i set means lane i passed; lanes compare as signed
        // bytes.
        switch (scanCompareType)
        {
            case ComparisonOperator.BiggerThan:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, comparedValue));
            case ComparisonOperator.Changed:
                // Changed is the complement of Unchanged; the ~ also turns on bits 16–31 of the
                // int, so only the low 16 bits describe lanes.
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue));
            case ComparisonOperator.Decreased:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, historyValue));
            case ComparisonOperator.DecreasedBy:
                // Subtract wraps per lane, so the target is history minus the amount modulo 256:
                // history 5 and amount 10 give -5, history -120 and amount 10 give 126.
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Subtract(historyValue, comparedValue)));
            case ComparisonOperator.ExactValue:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue));
            case ComparisonOperator.Increased:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, historyValue));
            case ComparisonOperator.IncreasedBy:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Add(historyValue, comparedValue)));
            case ComparisonOperator.SmallerThan:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, comparedValue));
            case ComparisonOperator.Unchanged:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue));
            case ComparisonOperator.ValueBetween:
            {
                // AndNot(x, y) is ~x & y, so with y all ones this keeps lanes neither below
                // comparedValue nor above loadedMaxValue; both bounds are inclusive, e.g. bounds 3
                // and 7 pass 3 through 7 and reject 2 and 8.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse2.CompareLessThan(loadedValue, comparedValue), Sse2.CompareGreaterThan(loadedValue, loadedMaxValue)), Vector128<sbyte>.AllBitsSet));
            }
            case ComparisonOperator.NotEqual:
                // Same complement as Changed, here against the entered value, so bits 16–31 come
                // out set as well.
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue));
            case ComparisonOperator.Realistic:
            {
                // Passes lanes strictly inside the window around the previous value: history 10
                // and amount 3 pass 8 through 12 but not 7 or 13; both bounds use wrapping
                // arithmetic.
                return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Subtract(historyValue, comparedValue)), Sse2.CompareLessThan(loadedValue, Sse2.Add(historyValue, comparedValue))));
            }
            case ComparisonOperator.RealisticChanged:
            {
                // Same window as Realistic, with lanes equal to history cleared by AndNot, so
                // history 10 and amount 3 pass 8, 9, 11 and 12.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(loadedValue, historyValue), Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Subtract(historyValue, comparedValue)), Sse2.CompareLessThan(loadedValue, Sse2.Add(historyValue, comparedValue)))));
            }
            // Custom and any operator without its own branch report no matching lanes.
            default:
            case ComparisonOperator.Custom:
                return 0;
        }
    }


    /// <summary>
    /// Comparison for vectors that contain 16-bit unsigned integers.
    /// </summary>
    /// <param name="comparedValue">Value entered for the scan.</param>
    /// <param name="loadedValue">Memory value from memory.</param>
    /// <param name="historyValue">Memory value from previous scan.</param>
    /// <param name="scanCompareType">Scan Compare Type.</param>
    /// <param name="loadedMaxValue">Upper bound of a value-between scan.</param>
    /// <returns>Comparation result in form of bitfield.</returns>
    private static int CompareUnsignedShorts(Vector128<short> comparedValue, Vector128<short> loadedValue, Vector128<short> historyValue, ComparisonOperator scanCompareType, Vector128<short> loadedMaxValue)
    {
        // Lanes are 16 bits, so after AsByte MoveMask gives two equal bits per lane: a match in
        // lane 0 alone returns 3, in lane 7 alone 0xC000. Compares are signed, and only the
        // derived targets of DecreasedBy, IncreasedBy, Realistic and RealisticChanged differ from
        // CompareSignedShorts.
        switch (scanCompareType)
        {
            case ComparisonOperator.BiggerThan:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Changed:
                // The complement sets bits 16–31 as well as the two bits of each unequal lane.
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue).AsByte());
            case ComparisonOperator.Decreased:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, historyValue).AsByte());
            case ComparisonOperator.DecreasedBy:
                // XOR with short.MinValue flips only bit 15 of the wrapped difference before the
                // equality test: history 5 and amount 2 give 3, which is tested as 0x8003.
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Xor(Sse2.Subtract(historyValue, comparedValue), Vector128.Create(short.MinValue))).AsByte());
            case ComparisonOperator.ExactValue:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Increased:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, historyValue).AsByte());
            case ComparisonOperator.IncreasedBy:
                // The same bit-15 flip is applied to the wrapped sum: history 5 and amount 2 give
                // 7, tested as 0x8007.
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Xor(Sse2.Add(historyValue, comparedValue), Vector128.Create(short.MinValue))).AsByte());
            case ComparisonOperator.SmallerThan:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Unchanged:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue).AsByte());
            case ComparisonOperator.ValueBetween:
            {
                // Inclusive range test as in CompareSBytes, here on signed 16-bit lanes with two
                // mask bits per lane.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse2.CompareLessThan(loadedValue, comparedValue), Sse2.CompareGreaterThan(loadedValue, loadedMaxValue)), Vector128<short>.AllBitsSet).AsByte());
            }
            case ComparisonOperator.NotEqual:
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Realistic:
            {
                // Both window bounds get bit 15 flipped while loadedValue is compared as it
                // stands: history 10 and amount 3 give bounds 7 and 13, which become 0x8007 and
                // 0x800D before the strict signed compares.
                return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Xor(Sse2.Subtract(historyValue, comparedValue), Vector128.Create(short.MinValue))), Sse2.CompareLessThan(loadedValue, Sse2.Xor(Sse2.Add(historyValue, comparedValue), Vector128.Create(short.MinValue)))).AsByte());
            }
            case ComparisonOperator.RealisticChanged:
            {
                // Equality with history is tested on the raw values and then cleared from the
                // flipped-bound window built as in Realistic.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(loadedValue, historyValue), Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Xor(Sse2.Subtract(historyValue, comparedValue), Vector128.Create(short.MinValue))), Sse2.CompareLessThan(loadedValue, Sse2.Xor(Sse2.Add(historyValue, comparedValue), Vector128.Create(short.MinValue))))).AsByte());
            }
            default:
            case ComparisonOperator.Custom:
                return 0;
        }
    }

    /// <summary>
    /// Comparison for vectors that contain 16-bit signed integers.
    /// </summary>
    /// <param name="comparedValue">Value entered for the scan.</param>
    /// <param name="loadedValue">Memory value from memory.</param>
    /// <param name="historyValue">Memory value from previous scan.</param>
    /// <param name="scanCompareType">Scan Compare Type.</param>
    /// <param name="loadedMaxValue">Upper bound of a value-between scan.</param>
    /// <returns>Comparation result in form of bitfield.</returns>
    private static int CompareSignedShorts(Vector128<short> comparedValue, Vector128<short> loadedValue, Vector128<short> historyValue, ComparisonOperator scanCompareType, Vector128<short> loadedMaxValue)
    {
        // Same branches as CompareUnsignedShorts, but with plain wrapping 16-bit arithmetic and no
        // top-bit flip; each lane still yields two mask bits.
        switch (scanCompareType)
        {
            case ComparisonOperator.BiggerThan:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Changed:
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue).AsByte());
            case ComparisonOperator.Decreased:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, historyValue).AsByte());
            case ComparisonOperator.DecreasedBy:
                // The target wraps modulo 65536: history -32768 and amount 1 give 32767.
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Subtract(historyValue, comparedValue)).AsByte());
            case ComparisonOperator.ExactValue:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Increased:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, historyValue).AsByte());
            case ComparisonOperator.IncreasedBy:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Add(historyValue, comparedValue)).AsByte());
            case ComparisonOperator.SmallerThan:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Unchanged:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue).AsByte());
            case ComparisonOperator.ValueBetween:
            {
                return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse2.CompareLessThan(loadedValue, comparedValue), Sse2.CompareGreaterThan(loadedValue, loadedMaxValue)), Vector128<short>.AllBitsSet).AsByte());
            }
            case ComparisonOperator.NotEqual:
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Realistic:
            {
                // The window is exclusive at both ends: history 100 and amount 5 pass 96 through
                // 104.
                return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Subtract(historyValue, comparedValue)), Sse2.CompareLessThan(loadedValue, Sse2.Add(historyValue, comparedValue))).AsByte());
            }
            case ComparisonOperator.RealisticChanged:
            {
                // Removes lanes equal to history from the Realistic window, so only values that
                // moved by less than the amount pass.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(loadedValue, historyValue), Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Subtract(historyValue, comparedValue)), Sse2.CompareLessThan(loadedValue, Sse2.Add(historyValue, comparedValue)))).AsByte());
            }
            default:
            case ComparisonOperator.Custom:
                return 0;
        }
    }



    /// <summary>
    /// Comparison for vectors that contain 32-bit unsigned integers.
    /// </summary>
    /// <param name="comparedValue">Value entered for the scan.</param>
    /// <param name="loadedValue">Memory value from memory.</param>
    /// <param name="historyValue">Memory value from previous scan.</param>
    /// <param name="scanCompareType">Scan Compare Type.</param>
    /// <param name="loadedMaxValue">Upper bound of a value-between scan.</param>
    /// <returns>Comparation result in form of bitfield.</returns>
    private static int CompareUnsignedInts(Vector128<int> comparedValue, Vector128<int> loadedValue, Vector128<int> historyValue, ComparisonOperator scanCompareType, Vector128<int> loadedMaxValue)
    {
        // Four 32-bit lanes give four equal mask bits each after AsByte, so lane 0 alone yields
        // 0xF and lane 3 alone 0xF000. Compares are signed, and derived targets get bit 31
        // flipped.
        switch (scanCompareType)
        {
            case ComparisonOperator.BiggerThan:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Changed:
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue).AsByte());
            case ComparisonOperator.Decreased:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, historyValue).AsByte());
            case ComparisonOperator.DecreasedBy:
                // History minus amount wraps modulo 2^32, then XOR with int.MinValue flips bit 31:
                // history 10 and amount 4 give 6, tested as 0x80000006.
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Xor(Sse2.Subtract(historyValue, comparedValue), Vector128.Create(int.MinValue))).AsByte());
            case ComparisonOperator.ExactValue:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Increased:
                return Sse2.MoveMask(Sse2.CompareGreaterThan(loadedValue, historyValue).AsByte());
            case ComparisonOperator.IncreasedBy:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, Sse2.Xor(Sse2.Add(historyValue, comparedValue), Vector128.Create(int.MinValue))).AsByte());
            case ComparisonOperator.SmallerThan:
                return Sse2.MoveMask(Sse2.CompareLessThan(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Unchanged:
                return Sse2.MoveMask(Sse2.CompareEqual(loadedValue, historyValue).AsByte());
            case ComparisonOperator.ValueBetween:
            {
                // Inclusive range under signed comparison: bounds 0 and 100 pass lanes 0 through
                // 100, and a lane with its top bit set fails.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.Or(Sse2.CompareLessThan(loadedValue, comparedValue), Sse2.CompareGreaterThan(loadedValue, loadedMaxValue)), Vector128<int>.AllBitsSet).AsByte());
            }
            case ComparisonOperator.NotEqual:
                return ~Sse2.MoveMask(Sse2.CompareEqual(loadedValue, comparedValue).AsByte());
            case ComparisonOperator.Realistic:
            {
                // The bounds history minus amount and history plus amount both have bit 31 flipped
                // before the strict signed compares against loadedValue.
                return Sse2.MoveMask(Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Xor(Sse2.Subtract(historyValue, comparedValue), Vector128.Create(int.MinValue))), Sse2.CompareLessThan(loadedValue, Sse2.Xor(Sse2.Add(historyValue, comparedValue), Vector128.Create(int.MinValue)))).AsByte());
            }
            case ComparisonOperator.RealisticChanged:
            {
                // Lanes equal to history are removed from that window, and the equality test uses
                // the raw values.
                return Sse2.MoveMask(Sse2.AndNot(Sse2.CompareEqual(loadedValue, historyValue), Sse2.And(Sse2.CompareGreaterThan(loadedValue, Sse2.Xor(Sse2.Subtract(historyValue, comparedValue), Vector128.Create(int.MinValue))), Sse2.CompareLessThan(loadedValue, Sse2.Xor(Sse2.Add(historyValue, comparedValue), Vector128.Create(int.MinValue))))).AsByte());
            }
            default:
            case ComparisonOperator.Custom:
                return 0;
        }
    }
}
