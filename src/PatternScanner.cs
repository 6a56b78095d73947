/*
 * Scans a buffer of memory bytes for a pattern and queues the absolute address of each hit,
 * meaning offset plus the position in the buffer. Only hits between start and end inclusive are
 * kept. Exact patterns use span IndexOf on the whole sequence. Wildcard patterns, where a null
 * byte matches anything, use IndexOf on the first byte, then a cheap last-byte test, then
 * MatchesWildcard for the full check. In wildcard patterns the first and last entries must be
 * non-null, because .Value is read on them.
 */
using System;

internal static partial class PatternScanner
{
    public static int ScanPattern(global::System.ReadOnlySpan<byte> span, long offset, SegmentedConcurrentQueue<long> refs, byte[] versions, long start, long end)
    {
        var ptr = span;
        var pattern = (global::System.ReadOnlySpan<byte>)versions;
        for (var i = 0; ;)
        {
            var r = System.MemoryExtensions.IndexOf(ptr, pattern);
            if (r == -1)
                break;
            // After each candidate the scan moves forward one byte, so overlapping matches are
            // found. For example, AA AA in AA AA AA gives hits at 0 and 1.
            ptr = ptr.Slice(r);
            i += r;
            // Positions only grow, so once one passes end no later hit can qualify.
            if ((offset + i) > end)
                break;
            // Hits before start are skipped, but the scan keeps going.
            if ((offset + i) >= start)
            {
            	refs.Enqueue((offset + i));
            }
            ptr = ptr.Slice(1);
            i += 1;
        }

        return 0;
    }

    public static int ScanWildcardPattern(global::System.ReadOnlySpan<byte> span, long offset, SegmentedConcurrentQueue<long> refs, global::System.Nullable<byte>[] versions, long start, long end)
    {
        var ptr = span;
        var pattern = (global::System.ReadOnlySpan<global::System.Nullable<byte>>)versions;
        for (var i = 0; ;)
        {
            var r = System.MemoryExtensions.IndexOf(ptr, pattern[0]!.Value);
            if (r == -1)
                break;
            ptr = ptr.Slice(r);
            i += r;
            if ((offset + i) > end)
                break;
            // If the first byte is found too close to the buffer's end, the method returns how
            // many bytes are missing. For example, a 4-byte pattern with 2 bytes left returns 2.
            if (ptr.Length < pattern.Length)
                return (pattern.Length) - (ptr.Length);
            // The last pattern byte is compared first, which rejects most candidates without a
            // full wildcard check.
            if (((ptr[((pattern.Length) - 1)] == pattern[((pattern.Length) - 1)]!.Value) && ((offset + i) >= start)))
            {
                // A one-byte pattern has already matched through IndexOf.
                if ((pattern.Length) == 1 || MatchesWildcard(ptr, pattern))
                {
                    refs.Enqueue((offset + i));
                }

            }
            ptr = ptr.Slice(1);
            i += 1;
        }

        return 0;
    }

    /// <summary>
    /// Does the same wildcard scan but queues Match2 records carrying the pattern's value type, and
    /// returns 0 at once for an empty pattern.
    /// </summary>
    public static int ScanWildcardPatternWithResults(byte[] full, long offset, SegmentedConcurrentQueue<Match2> refs, ScanSettings entry, long start, long end)
    {
        var fullSpan = (global::System.Span<byte>)full;
        var ptr = (global::System.Span<byte>)full;
        var pattern = new global::System.Span<global::System.Nullable<byte>>(entry.Pattern);
        if (pattern.Length == 0)
            return 0;
        for (var i = 0; ;)
        {
            var r = ptr.IndexOf(pattern[0]!.Value);
            if (r == -1)
                break;
            ptr = ptr.Slice(r);
            i += r;
            if ((offset + i) > end)
                break;
            if (ptr.Length < pattern.Length)
                return (pattern.Length) - (ptr.Length);
            if (((ptr[((pattern.Length) - 1)] == pattern[((pattern.Length) - 1)]!.Value) && ((offset + i) >= start)))
            {
                if ((pattern.Length) == 1 || MatchesWildcard((global::System.ReadOnlySpan<byte>)ptr, (global::System.ReadOnlySpan<global::System.Nullable<byte>>)pattern))
                {
                    // Bytes is a copy of the matched buffer bytes, so wildcard positions hold the
                    // actual memory values.
                    refs.Enqueue(new Match2
                    {
                        Address = (offset + i),
                        Bytes = fullSpan.Slice(i, (pattern.Length)).ToArray(),
                        ValueType = entry.ValueType,
                        Length = ((byte)pattern.Length)
                    });
                }

            }
            ptr = ptr.Slice(1);
            i += 1;
        }

        return 0;
    }
}
