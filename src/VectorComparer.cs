/*
 * Scans two equally laid-out memory snapshots for values that satisfy a filter, and queues each
 * hit with its absolute address. CompareScalar walks the bytes one element at a time.
 * CompareVector processes them in 16-byte Vector128 blocks and turns each block's comparison mask
 * back into per-element hits. Both reinterpret the same buffers as the data type chosen by
 * filter.DataType, hand filter.Value, filter.MaxValue and filter.Kind to a per-type match helper,
 * and add the element's byte offset to the base address. Neither method keeps state between calls;
 * the only output is what it enqueues into results.
 */
using App;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

internal static partial class VectorComparer
{
    /// <summary>
    /// Element i of a typed view sits at byte offset i times the element size, so a hit is reported
    /// at address plus that offset. previous is indexed at the same element positions as current,
    /// so it must be at least as long as current; otherwise indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static void CompareScalar(long address, Span<byte> current, Span<byte> previous, SegmentedConcurrentQueue<Match2> results, FilterEntry filter)
    {
        // MemoryMarshal.Cast reinterprets the buffers in place without copying. Trailing bytes too
        // few to fill one element are dropped from a typed view: with 7 bytes the short view holds
        // 3 elements and the last byte is never compared. Only the views for filter.DataType are
        // read in a given call.
        Span<sbyte> sbyteSpan = MemoryMarshal.Cast<byte, sbyte>(current);
        Span<short> shortSpan = MemoryMarshal.Cast<byte, short>(current);
        Span<ushort> ushortSpan = MemoryMarshal.Cast<byte, ushort>(current);
        Span<int> intSpan = MemoryMarshal.Cast<byte, int>(current);
        Span<uint> uintSpan = MemoryMarshal.Cast<byte, uint>(current);
        Span<long> longSpan = MemoryMarshal.Cast<byte, long>(current);
        Span<ulong> ulongSpan = MemoryMarshal.Cast<byte, ulong>(current);
        Span<float> floatSpan = MemoryMarshal.Cast<byte, float>(current);
        Span<double> doubleSpan = MemoryMarshal.Cast<byte, double>(current);
        Span<sbyte> oldSbyteSpan = MemoryMarshal.Cast<byte, sbyte>(previous);
        Span<short> oldShortSpan = MemoryMarshal.Cast<byte, short>(previous);
        Span<ushort> oldUshortSpan = MemoryMarshal.Cast<byte, ushort>(previous);
        Span<int> oldIntSpan = MemoryMarshal.Cast<byte, int>(previous);
        Span<uint> oldUintSpan = MemoryMarshal.Cast<byte, uint>(previous);
        Span<long> oldLongSpan = MemoryMarshal.Cast<byte, long>(previous);
        Span<ulong> oldUlongSpan = MemoryMarshal.Cast<byte, ulong>(previous);
        Span<float> oldfloatSpan = MemoryMarshal.Cast<byte, float>(previous);
        Span<double> oldDoubleSpan = MemoryMarshal.Cast<byte, double>(previous);
        // Each case returns right after its loop. A DataType not listed here falls out of the
        // switch with nothing enqueued.
        switch (filter.DataType)
        {
            // The hex kinds share the plain path because the comparison is the same. They differ
            // only in the Type recorded on each Match2, which is copied from filter.DataType.
            case ValueKind.ByteHex:
            case ValueKind.Byte:
                for (int i = 0; i < current.Length; i++)
                {
                    // Byte compares the raw byte spans directly. Every byte offset is a candidate,
                    // so the address step is 1.
                    if (MatchByte((byte)filter.Value, current[i], previous[i], filter.Kind, (byte)filter.MaxValue))
                    {
                        // Value holds the current value, not the previous one, and hits are
                        // enqueued in ascending address order within the call.
                        results.Enqueue(new Match2 { Address = address + i, Value = current[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            case ValueKind.SByte:
                for (int i = 0; i < current.Length; i++)
                {
                    if (MatchSByte((sbyte)filter.Value, sbyteSpan[i], oldSbyteSpan[i], filter.Kind, (sbyte)filter.MaxValue))
                    {
                        results.Enqueue(new Match2 { Address = address + i, Value = sbyteSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            case ValueKind.Int16Hex:
            case ValueKind.Int16:
                for (int i = 0; i < shortSpan.Length; i++)
                {
                    if (MatchInt16((short)filter.Value, shortSpan[i], oldShortSpan[i], filter.Kind, (short)filter.MaxValue))
                    {
                        // Wider types are tested only at offsets that are multiples of their size:
                        // short element 3 maps to address plus 6, so a value starting at an odd
                        // offset is not seen.
                        results.Enqueue(new Match2 { Address = address + (i * 2), Value = shortSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            // The unsigned view reinterprets the same bits, so 0xFFFF reads as 65535 here but as
            // -1 on the Int16 path. The loop bound shortSpan.Length equals ushortSpan.Length
            // because both are two-byte views of current.
            case ValueKind.UInt16:
                for (int i = 0; i < shortSpan.Length; i++)
                {
                    if (MatchUInt16((ushort)filter.Value, ushortSpan[i], oldUshortSpan[i], filter.Kind, (ushort)filter.MaxValue))
                    {
                        results.Enqueue(new Match2 { Address = address + (i * 2), Value = ushortSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            case ValueKind.Int32Hex:
            case ValueKind.Int32:
            // Bits shares the Int32 comparison and reads each aligned four-byte group as one int.
            case ValueKind.Bits:
                for (int i = 0; i < intSpan.Length; i++)
                {
                    if (Matches((int)filter.Value, intSpan[i], oldIntSpan[i], filter.Kind, (int)filter.MaxValue))
                    {
                        results.Enqueue(new Match2 { Address = address + (i * 4), Value = intSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            case ValueKind.UInt32:
                for (int i = 0; i < intSpan.Length; i++)
                {
                    if (Matches((uint)filter.Value, uintSpan[i], oldUintSpan[i], filter.Kind, (uint)filter.MaxValue))
                    {
                        results.Enqueue(new Match2 { Address = address + (i * 4), Value = uintSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            // Eight-byte elements step the address by 8, so element 2 lies 16 bytes past address.
            case ValueKind.Int64Hex:
            case ValueKind.Int64:
                for (int i = 0; i < longSpan.Length; i++)
                {
                    if (Matches((long)filter.Value, longSpan[i], oldLongSpan[i], filter.Kind, (long)filter.MaxValue))
                    {
                        results.Enqueue(new Match2 { Address = address + (i * 8), Value = longSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            case ValueKind.UInt64:
                for (int i = 0; i < longSpan.Length; i++)
                {
                    if (Matches((ulong)filter.Value, ulongSpan[i], oldUlongSpan[i], filter.Kind, (ulong)filter.MaxValue))
                    {
                        results.Enqueue(new Match2 { Address = address + (i * 8), Value = ulongSpan[i], Type = filter.DataType, State = 0 });
                    }
                }
                return;

            // Floats go through the same Matches overload family with no special handling before
            // the match.
            case ValueKind.Float:
                for (int i = 0; i < floatSpan.Length; i++)
                {
                    if (Matches((float)filter.Value, floatSpan[i], oldfloatSpan[i], filter.Kind, (float)filter.MaxValue))
                    {
                        // When filter.IsEnabled is set, a float whose invariant-culture text
                        // contains 'E' is dropped even after it matched. For example, 1E+20 prints
                        // in exponent form and is skipped, while 123.5 prints as "123.5" and is
                        // kept. When the flag is clear, every match is kept.
                        if (!filter.IsEnabled || floatSpan[i].ToString(CultureInfo.InvariantCulture).AsSpan().IndexOf('E') < 0)
                        {
                            results.Enqueue(new Match2 { Address = address + (i * 4), Value = floatSpan[i], Type = filter.DataType, State = 0 });
                        }
                    }
                }
                return;

            case ValueKind.Double:
                for (int i = 0; i < doubleSpan.Length; i++)
                {
                    if (Matches((double)filter.Value, doubleSpan[i], oldDoubleSpan[i], filter.Kind, (double)filter.MaxValue))
                    {
                        // Same exponent-text rule as the float case, with an eight-byte address
                        // step.
                        if (!filter.IsEnabled || doubleSpan[i].ToString(CultureInfo.InvariantCulture).AsSpan().IndexOf('E') < 0)
                        {
                            results.Enqueue(new Match2 { Address = address + (i * 8), Value = doubleSpan[i], Type = filter.DataType, State = 0 });
                        }
                    }
                }
                return;
        }
    }

    /// <summary>
    /// Same contract as CompareScalar, but it works on 16-byte blocks. current is cast to
    /// Vector128, so bytes past the last whole block (current.Length % 16 of them) are not compared
    /// here. Every Vector128 view of a buffer has the same length, so left.Length is the block
    /// count for every type. The unsigned paths call Sse2.Xor directly and so need SSE2 hardware;
    /// elsewhere Sse2 intrinsics throw PlatformNotSupportedException.
    /// </summary>
    public static void CompareVector(long address, Span<byte> current, Span<byte> previous, SegmentedConcurrentQueue<Match2> results, FilterEntry filter)
    {
        Span<Vector128<byte>> left = MemoryMarshal.Cast<byte, Vector128<byte>>(current);
        Span<Vector128<sbyte>> sbyteLeft = MemoryMarshal.Cast<byte, Vector128<sbyte>>(current);
        Span<Vector128<short>> shortLeft = MemoryMarshal.Cast<byte, Vector128<short>>(current);
        Span<Vector128<int>> intLeft = MemoryMarshal.Cast<byte, Vector128<int>>(current);
        Span<Vector128<long>> longLeft = MemoryMarshal.Cast<byte, Vector128<long>>(current);
        Span<Vector128<float>> floatLeft = MemoryMarshal.Cast<byte, Vector128<float>>(current);
        Span<Vector128<double>> doubleLeft = MemoryMarshal.Cast<byte, Vector128<double>>(current);
        Span<Vector128<sbyte>> sbyteRight = MemoryMarshal.Cast<byte, Vector128<sbyte>>(previous);
        Span<Vector128<short>> shortRight = MemoryMarshal.Cast<byte, Vector128<short>>(previous);
        Span<Vector128<int>> intRight = MemoryMarshal.Cast<byte, Vector128<int>>(previous);
        Span<Vector128<long>> longRight = MemoryMarshal.Cast<byte, Vector128<long>>(previous);
        Span<Vector128<float>> floatRight = MemoryMarshal.Cast<byte, Vector128<float>>(previous);
        Span<Vector128<double>> doubleRight = MemoryMarshal.Cast<byte, Vector128<double>>(previous);

        // The filter fields are read once into locals before the block loops.
        ComparisonOperator mode = filter.Kind;
        bool checkE = filter.IsEnabled;
        ValueKind valueTypeId = filter.DataType;
        switch (valueTypeId)
        {
            case ValueKind.ByteHex:
            case ValueKind.Byte:
                {
                    byte valA = (byte)filter.Value;
                    byte valCheckingRangeMax = (byte)filter.MaxValue;
                    // SSE2 byte comparisons are signed, so unsigned bytes are biased by flipping
                    // the top bit, which maps unsigned order onto signed order. For example, 200
                    // becomes 72 and 10 becomes -118, so 200 > 10 still holds as 72 > -118. The
                    // filter value and the range max are biased the same way so that all operands
                    // share one scale; equality is unaffected.
                    Vector128<sbyte> xorIntegerSafetyVec = Vector128.Create((sbyte)-128);
                    Vector128<sbyte> vecA = Vector128.Create((sbyte)(valA ^ 0x80));
                    Vector128<sbyte> vecCheckingRange = Vector128.Create((sbyte)(valCheckingRangeMax ^ 0x80));
                    for (int i = 0; i < left.Length; i++)
                    {
                        // Only the comparison sees the biased copies. sbyteLeft[i] is unchanged,
                        // so the value reported below is the raw byte read from left.
                        int bitmask = MatchesVectorMask(vecA, Sse2.Xor(sbyteLeft[i], xorIntegerSafetyVec), Sse2.Xor(sbyteRight[i], xorIntegerSafetyVec), mode, vecCheckingRange);
                        // A zero mask means no lane of the block matched, so the per-lane scan is
                        // skipped.
                        if (bitmask != 0)
                        {
                            // The mask carries one bit per byte lane. Starting at the lowest set
                            // bit skips lanes that cannot match: mask 0x0090 starts at lane 4 and
                            // enqueues lanes 4 and 7.
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask); bitIndex < Vector128<sbyte>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex))
                                {
                                    // Block i starts i times 16 bytes past address, so lane 5 of
                                    // block 2 is address plus 37.
                                    results.Enqueue(new Match2 { Address = address + (i * Vector128<sbyte>.Count) + bitIndex, Value = left[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            // Signed bytes need no bias because the comparison is already signed.
            case ValueKind.SByte:
                {
                    sbyte valA = (sbyte)filter.Value;
                    sbyte valCheckingRangeMax = (sbyte)filter.MaxValue;
                    Vector128<sbyte> vecA = Vector128.Create(valA);
                    Vector128<sbyte> vecCheckingRange = Vector128.Create(valCheckingRangeMax);
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareSBytes(vecA, sbyteLeft[i], sbyteRight[i], mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask); bitIndex < Vector128<sbyte>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex))
                                {
                                    results.Enqueue(new Match2 { Address = address + (i * Vector128<sbyte>.Count) + bitIndex, Value = sbyteLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            case ValueKind.Int16Hex:
            case ValueKind.Int16:
                {
                    short valA = (short)filter.Value;
                    short valCheckingRangeMax = (short)filter.MaxValue;
                    Vector128<short> vecA = Vector128.Create(valA);
                    Vector128<short> vecCheckingRange = Vector128.Create(valCheckingRangeMax);
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareSignedShorts(vecA, shortLeft[i], shortRight[i], mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            // Each short occupies two byte lanes of the mask, so element k is
                            // tested at bit 2k, and the start element is the lowest set bit
                            // halved. A mask of 0x0030 begins at element 2, which lies 4 bytes
                            // into its block.
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 2; bitIndex < Vector128<short>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex * 2))
                                {
                                    // (i*8 + k)*2 equals i*16 + 2k, the element's byte offset
                                    // within the buffer.
                                    results.Enqueue(new Match2 { Address = address + ((i * Vector128<short>.Count) + bitIndex) * 2, Value = shortLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            case ValueKind.UInt16:
                {
                    ushort valA = (ushort)filter.Value;
                    ushort valCheckingRangeMax = (ushort)filter.MaxValue;
                    // Uses the same top-bit bias as bytes, with 0x8000: 65535 becomes 32767 and 1
                    // becomes -32767, so unsigned order survives a signed compare.
                    Vector128<short> xorIntegerSafetyVec = Vector128.Create((short)-32768);
                    Vector128<short> vecA = Vector128.Create((short)(valA ^ 0x8000));
                    Vector128<short> vecCheckingRange = Vector128.Create((short)(valCheckingRangeMax ^ 0x8000));
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareUnsignedShorts(vecA, Sse2.Xor(shortLeft[i], xorIntegerSafetyVec), Sse2.Xor(shortRight[i], xorIntegerSafetyVec), mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 2; bitIndex < Vector128<short>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex * 2))
                                {
                                    // The reported value is the unbiased lane cast back to ushort,
                                    // so 0xFFFF is stored as 65535.
                                    results.Enqueue(new Match2 { Address = address + ((i * Vector128<short>.Count) + bitIndex) * 2, Value = (ushort)shortLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            // Int32, its hex form and Bits share one path. Each int spans four mask bits, so
            // element k is tested at bit 4k, and one block covers four ints.
            case ValueKind.Int32Hex:
            case ValueKind.Int32:
            case ValueKind.Bits:
                {
                    int valA = (int)filter.Value;
                    int valCheckingRangeMax = (int)filter.MaxValue;
                    Vector128<int> vecA = Vector128.Create(valA);
                    Vector128<int> vecCheckingRange = Vector128.Create(valCheckingRangeMax);
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareInt32Vectors(vecA, intLeft[i], intRight[i], mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 4; bitIndex < Vector128<int>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex * 4))
                                {
                                    results.Enqueue(new Match2 { Address = address + ((i * Vector128<int>.Count) + bitIndex) * 4, Value = intLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            case ValueKind.UInt32:
                {
                    uint valA = (uint)filter.Value;
                    uint valCheckingRangeMax = (uint)filter.MaxValue;
                    // Biases by the 32-bit sign bit. The filter value and the max are flipped the
                    // same way before being broadcast, so all three operands keep unsigned order
                    // under a signed compare.
                    Vector128<int> xorIntegerSafetyVec = Vector128.Create((int)-2147483648);
                    Vector128<int> vecA = Vector128.Create((int)(valA ^ -2147483648));
                    Vector128<int> vecCheckingRange = Vector128.Create((int)(valCheckingRangeMax ^ -2147483648));
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareUnsignedInts(vecA, Sse2.Xor(intLeft[i], xorIntegerSafetyVec), Sse2.Xor(intRight[i], xorIntegerSafetyVec), mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 4; bitIndex < Vector128<int>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex * 4))
                                {
                                    // The reported value is the raw lane reinterpreted as uint,
                                    // not the biased copy.
                                    results.Enqueue(new Match2 { Address = address + ((i * Vector128<int>.Count) + bitIndex) * 4, Value = (uint)intLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            // Two longs fit in a block and each covers eight mask bits, so only bits 0 and 8 are
            // tested.
            case ValueKind.Int64Hex:
            case ValueKind.Int64:
                {
                    long valA = (long)filter.Value;
                    long valCheckingRangeMax = (long)filter.MaxValue;
                    Vector128<long> vecA = Vector128.Create(valA);
                    Vector128<long> vecCheckingRange = Vector128.Create(valCheckingRangeMax);
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareInt64Vectors(vecA, longLeft[i], longRight[i], mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 8; bitIndex < Vector128<long>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex * 8))
                                {
                                    results.Enqueue(new Match2 { Address = address + ((i * Vector128<long>.Count) + bitIndex) * 8, Value = longLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            case ValueKind.UInt64:
                {
                    ulong valA = (ulong)filter.Value;
                    ulong valCheckingRangeMax = (ulong)filter.MaxValue;
                    // Flips the 64-bit sign bit so unsigned order maps onto signed order. The same
                    // mapping is applied to the filter value and the max.
                    Vector128<long> xorIntegerSafetyVec = Vector128.Create(-9223372036854775808);
                    Vector128<long> vecA = Vector128.Create((long)(valA ^ 0x8000000000000000));
                    Vector128<long> vecCheckingRange = Vector128.Create((long)(valCheckingRangeMax ^ 0x8000000000000000));
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareUInt64Vectors(vecA, Sse2.Xor(longLeft[i], xorIntegerSafetyVec), Sse2.Xor(longRight[i], xorIntegerSafetyVec), mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 8; bitIndex < Vector128<long>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex * 8))
                                {
                                    // The reported value is the raw lane cast to ulong.
                                    results.Enqueue(new Match2 { Address = address + ((i * Vector128<long>.Count) + bitIndex) * 8, Value = (ulong)longLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                }
                            }
                        }
                    }
                }
                break;

            // Floats are compared without bias, four per block.
            case ValueKind.Float:
                {
                    float valA = (float)filter.Value;
                    float valCheckingRangeMax = (float)filter.MaxValue;
                    Vector128<float> vecA = Vector128.Create(valA);
                    Vector128<float> vecCheckingRange = Vector128.Create(valCheckingRangeMax);
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareSingleVectors(vecA, floatLeft[i], floatRight[i], mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 4; bitIndex < Vector128<float>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex))
                                {
                                    // Applies the same exponent-text rule as the scalar path, and
                                    // only when checkE (filter.IsEnabled) is set.
                                    if (!checkE || floatLeft[i].GetElement(bitIndex).ToString(CultureInfo.InvariantCulture).AsSpan().IndexOf('E') < 0)
                                    {
                                        // The address is the block's 16-byte offset plus the lane
                                        // index times four.
                                        results.Enqueue(new Match2 { Address = address + (((i * Vector128<float>.Count) + bitIndex) * 4), Value = floatLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                    }
                                }
                            }
                        }
                    }
                }
                break;

            // Doubles are compared without bias, two per block.
            case ValueKind.Double:
                {
                    double valA = (double)filter.Value;
                    double valCheckingRangeMax = (double)filter.MaxValue;
                    Vector128<double> vecA = Vector128.Create(valA);
                    Vector128<double> vecCheckingRange = Vector128.Create(valCheckingRangeMax);
                    for (int i = 0; i < left.Length; i++)
                    {
                        int bitmask = CompareDoubles128(vecA, doubleLeft[i], doubleRight[i], mode, vecCheckingRange);
                        if (bitmask != 0)
                        {
                            for (int bitIndex = BitOps.CountTrailingZeros(bitmask) / 8; bitIndex < Vector128<double>.Count; bitIndex++)
                            {
                                if (BitOps.IsBitSet(bitmask, bitIndex))
                                {
                                    // Applies the same exponent-text rule as the float case, again
                                    // only when checkE is set.
                                    if (!checkE || doubleLeft[i].GetElement(bitIndex).ToString(CultureInfo.InvariantCulture).AsSpan().IndexOf('E') < 0)
                                    {
                                        // The address is the block's 16-byte offset plus the lane
                                        // index times eight.
                                        results.Enqueue(new Match2 { Address = address + (((i * Vector128<double>.Count) + bitIndex) * 8), Value = doubleLeft[i].GetElement(bitIndex), Type = filter.DataType });
                                    }
                                }
                            }
                        }
                    }
                }
                break;
        }
    }
}
