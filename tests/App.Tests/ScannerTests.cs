using System.Runtime.InteropServices;
using App;
using Xunit;

public class ScannerTests
{
    [Fact]
    public void ScalarFilterDropsFloatsThatOnlyPrintWithAnExponent()
    {
        var current = new float[] { 0.00001f, 0.5f };
        var previous = new float[2];
        var results = new SegmentedConcurrentQueue<Match2>();
        var filter = new FilterEntry { ValueKind = ValueKind.Float, Kind = ComparisonOperator.BiggerThan, Value = 0f, MaxValue = 0f, IsEnabled = true };
        VectorComparer.CompareScalar(0, MemoryMarshal.AsBytes(current.AsSpan()), MemoryMarshal.AsBytes(previous.AsSpan()), results, filter);
        Assert.Equal(new object[] { 0.5f }, results.ToArray().Select(m => m.Value).ToArray());
    }

    [Fact]
    public void WildcardPatternScanKeepsTheMatchedBytesOfEachHitInRange()
    {
        var memory = new byte[] { 0x50, 0x01, 0xEC, 0x00, 0x50, 0x02, 0xEC, 0x50, 0x03, 0xED };
        var settings = new ScanSettings { ValueType = ValueKind.ByteArray, Pattern = new byte?[] { 0x50, null, 0xEC } };
        var results = new SegmentedConcurrentQueue<Match2>();
        PatternScanner.ScanWildcardPatternWithResults(memory, 0x400000, results, settings, 0x400001, 0x400010);
        var hit = Assert.Single(results.ToArray());
        Assert.Equal(0x400004, hit.Address);
        Assert.Equal(new byte[] { 0x50, 0x02, 0xEC }, hit.Bytes);
    }

    [Fact]
    public void RealisticRescanKeepsOnlyValuesWithinTheStepOfThePreviousOne()
    {
        var previous = Enumerable.Repeat((sbyte)50, 32).ToArray();
        var current = (sbyte[])previous.Clone();
        current[1] = 100;
        var results = new SegmentedConcurrentQueue<Match2>();
        var filter = new FilterEntry { ValueKind = ValueKind.SByte, Kind = ComparisonOperator.Realistic, Value = (sbyte)5, MaxValue = (sbyte)0 };
        VectorComparer.FilterVectors(0, MemoryMarshal.AsBytes(current.AsSpan()), MemoryMarshal.AsBytes(previous.AsSpan()), results, filter);
        Assert.DoesNotContain(1L, results.ToArray().Select(m => m.Address));
        Assert.Equal(31, results.Count);
    }

    [Fact]
    public void RealisticChangedRescanKeepsTheChangedByteNotTheSearchValue()
    {
        var previous = Enumerable.Repeat((byte)50, 16).ToArray();
        var current = (byte[])previous.Clone();
        current[3] = 52;
        var results = new SegmentedConcurrentQueue<Match2>();
        var filter = new FilterEntry { ValueKind = ValueKind.Byte, Kind = ComparisonOperator.RealisticChanged, Value = (byte)5, MaxValue = (byte)0 };
        VectorComparer.CompareVector(0, current, previous, results, filter);
        Assert.Equal(3L, Assert.Single(results.ToArray()).Address);
    }

    [Fact]
    public void VectorValueBetweenScanKeepsLanesEqualToEitherBound()
    {
        var current = new byte[] { 4, 5, 6, 9, 10, 11, 0, 255, 5, 10, 7, 200, 3, 12, 8, 10 };
        var previous = new byte[16];
        var vectorResults = new SegmentedConcurrentQueue<Match2>();
        var scalarResults = new SegmentedConcurrentQueue<Match2>();
        var filter = new FilterEntry { ValueKind = ValueKind.Byte, Kind = ComparisonOperator.ValueBetween, Value = (byte)5, MaxValue = (byte)10 };
        VectorComparer.CompareVector(0, current, previous, vectorResults, filter);
        VectorComparer.CompareScalar(0, current, previous, scalarResults, filter);
        Assert.Equal(new long[] { 1, 2, 3, 4, 8, 9, 10, 14, 15 }, vectorResults.ToArray().Select(m => m.Address).Order().ToArray());
        Assert.Equal(scalarResults.ToArray().Select(m => m.Address).Order().ToArray(), vectorResults.ToArray().Select(m => m.Address).Order().ToArray());
    }
}
