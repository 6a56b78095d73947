/*
 * Searches the raw bytes of a loaded image for ASCII strings and 4- or 8-byte integers in machine
 * byte order, then maps each match offset to an address through the reader. FindPattern finds one
 * aligned match; ScanPattern repeats it lazily, so nothing is scanned until the results are
 * enumerated. The reader's useSmallIntegers flag sets both the pointer width and the scan step,
 * and offsets the reader cannot map are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public sealed partial class SignatureScanner
{
    private readonly MetadataReader3 reader;
    private readonly byte[] data;
    private readonly int smallStride;
    private readonly int largeStride;
    /// <summary>
    /// Returns the first offset at or after start where pattern occurs at a multiple of alignment,
    /// else -1; pattern must hold at least one byte, since pattern[0] is read.
    /// </summary>
    private int FindPattern(byte[] haystack, byte[] pattern, int alignment, int start)
    {
        if (start > haystack.Length)
        {
            return -1;
        }
        int position = Array.IndexOf(haystack, pattern[0], start);
        byte[] candidate = new byte[pattern.Length];
        // Candidates come from each occurrence of the first byte, and the loop ends once too few
        // bytes remain for the whole pattern.
        for (; position >= 0 && position <= haystack.Length - pattern.Length; position = Array.IndexOf(haystack, pattern[0], position + 1))
        {
            Buffer.BlockCopy(haystack, position, candidate, 0, pattern.Length);
            // With alignment 4, a match at offset 6 is passed over and the search moves to the
            // next first-byte hit.
            if (position % alignment != 0)
            {
                continue;
            }
            if (candidate.SequenceEqual(pattern))
            {
                return position;
            }
        }
        return -1;
    }
    private IEnumerable<uint> ScanPattern(byte[] pattern, int alignment)
    {
        App.Logger.LogVerbose(ResourceStringTable.GetString(105063116) + string.Join(ResourceStringTable.GetString(105041300), from value in pattern
                                                                                                                               select value.ToString(ResourceStringTable.GetString(105063111))));
        int position = 0;
        int step = (reader.useSmallIntegers ? 4 : 8);
        while (position != -1)
        {
            position = FindPattern(data, pattern, (alignment != 0) ? alignment : step, position);
            if (position == -1)
            {
                continue;
            }
            yield return (uint)position;
            // The step is 4 or 8 bytes; with step 8, a hit at 16 resumes the search at 24, so an
            // overlapping match in between is not reported.
            position += step;
        }
    }
    public SignatureScanner(MetadataReader3 reader, int smallStride, int largeStride)
    {
        this.reader = reader;
        data = reader.GetData();
        this.smallStride = smallStride;
        this.largeStride = largeStride;
    }
    private IEnumerable<uint> FindString(string text)
    {
        return ScanPattern(Encoding.ASCII.GetBytes(text), 1);
    }
    private IEnumerable<uint> FindUInt32(uint value)
    {
        return ScanPattern(BitConverter.GetBytes(value), 1);
    }
    private IEnumerable<uint> FindUInt64(ulong value)
    {
        return ScanPattern(BitConverter.GetBytes(value), 1);
    }
    private IEnumerable<uint> FindPointer(ulong value)
    {
        if (reader.useSmallIntegers)
        {
            return FindUInt32((uint)value);
        }
        return FindUInt64(value);
    }
    private IEnumerable<ulong> ResolveAddresses(IEnumerable<uint> offsets)
    {
        foreach (uint offset in offsets)
        {
            if (reader.TryToAddress(offset, out var address))
            {
                yield return address;
            }
        }
    }
    private IEnumerable<ulong> FindReferences(ulong value)
    {
        IEnumerable<uint> offsets = FindPointer(value);
        return ResolveAddresses(offsets);
    }
    private IEnumerable<ulong> FindReferences(IEnumerable<ulong> values)
    {
        return values.SelectMany(FindReferences);
    }
}
