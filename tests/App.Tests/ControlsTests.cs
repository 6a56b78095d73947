using Xunit;

public class ControlsTests
{
    [Fact]
    public void PathNumbersAreExtractedInOrderAndBlendedLinearly()
    {
        AnimationHelper.ExtractNumbers("M0,0 L10,-5.5 C1e2,.5 3,4 5,6Z", out double[] numbers);
        Assert.Equal(new[] { 0, 0, 10, -5.5, 100, 0.5, 3, 4, 5, 6 }, numbers);
        Assert.Equal(new[] { 12.5, 0 }, AnimationHelper.InterpolateValues(new[] { 10.0, 0 }, new[] { 20.0, 0 }, 0.25));
    }
}
