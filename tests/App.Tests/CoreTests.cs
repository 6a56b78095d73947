using Xunit;

public class CoreTests
{
    [Fact]
    public void ForEachIndexedVisitsEveryItemWithItsIndexAndReturnsThem()
    {
        var seen = new List<string>();
        var result = new[] { "a", "b", "c" }.Select(s => s).ForEachIndexed((item, index) => seen.Add(item + index));
        Assert.Equal(new[] { "a0", "b1", "c2" }, seen);
        Assert.Equal(new[] { "a", "b", "c" }, result);
    }

    [Fact]
    public void CountTrailingZerosFindsTheLowestSetBitAndGives32ForZero()
    {
        Assert.Equal(32, BitOps.CountTrailingZeros(0));
        Assert.Equal(4, BitOps.CountTrailingZeros(0b1011_0000));
        Assert.Equal(31, BitOps.CountTrailingZeros(int.MinValue));
    }

    [Fact]
    public void OrEqualComparisonsHoldForTheOrderedSideAndWithinTheTolerance()
    {
        Assert.True(DoubleMath.IsLessOrEqual(1, 5));
        Assert.False(DoubleMath.IsLessOrEqual(5, 1));
        Assert.True(DoubleMath.IsGreaterOrEqual(5, 1));
        Assert.False(DoubleMath.IsGreaterOrEqual(1, 5));
        Assert.True(DoubleMath.IsLessOrEqual(1.0000005, 1));
        Assert.True(DoubleMath.IsGreaterOrEqual(1, 1.0000005));
    }
}
