using System.Drawing;
using Xunit;

public class RgbTests
{
    [Fact]
    public void GradientBlendsEveryChannelAndWrapsAroundOne()
    {
        var gradient = new GradientInterpolator();
        gradient.GetItems().Add(new ScaledCurve(0.2f, new ArgbColor(55, 100, 0, 0)));
        gradient.GetItems().Add(new ScaledCurve(0.8f, new ArgbColor(255, 200, 0, 40)));
        var mid = gradient.GetColorAt(0.5f);
        Assert.Equal((155, 150, 20), (mid.GetAlpha(), mid.GetRed(), mid.GetBlue()));
        Assert.Equal(100, gradient.GetColorAt(0.1f).GetRed());
        gradient.SetFlag(true);
        Assert.Equal(175, gradient.GetColorAt(0.9f).GetRed());
    }

    [Fact]
    public void AngleSweepStartsAboveTheCentreAndTurnsClockwise()
    {
        var gradient = new GradientInterpolator();
        gradient.GetItems().Add(new ScaledCurve(0f, new ArgbColor(255, 0, 0, 0)));
        gradient.GetItems().Add(new ScaledCurve(1f, new ArgbColor(255, 200, 0, 0)));
        var mapper = new AngleSweepMapper(gradient);
        var right = new ElementLayout(App.Fragment.Invalid, new RectangleF(99, 49, 2, 2));
        mapper.ArrangeItems(new RectangleF(0, 0, 100, 100), new[] { right });
        Assert.Equal(50, mapper.GetCellMap()[right].GetRed());
    }

    [Fact]
    public void GammaCorrectionChangesTheCellsColourInPlace()
    {
        var gradient = new GradientInterpolator();
        gradient.GetItems().Add(new ScaledCurve(0f, new ArgbColor(255, 64, 0, 0)));
        gradient.GetItems().Add(new ScaledCurve(1f, new ArgbColor(255, 64, 0, 0)));
        var mapper = new AngleSweepMapper(gradient);
        var cell = new ElementLayout(App.Fragment.Invalid, new RectangleF(99, 49, 2, 2));
        mapper.ArrangeItems(new RectangleF(0, 0, 100, 100), new[] { cell });
        mapper.GetChildren().Add(new GammaCorrection(2f, 1f, 1f));
        mapper.Invalidate();
        Assert.Equal(128, mapper.GetCellMap()[cell].GetRed());
    }

    private sealed class OneShot<T> : TypedComponent<T> where T : ILayoutElement
    {
        public override void Update(float elapsed) => SetActive(GetTarget() != null);
    }

    [Fact]
    public void TimerCollectionRefusesAForeignComponentAndDropsFinishedOnes()
    {
        var mapper = new AngleSweepMapper();
        Assert.Throws<TrainerException>(() => mapper.AddComponent(new OneShot<GradientTarget>()));
        mapper.AddComponent(new OneShot<AngleSweepMapper>());
        Assert.Single(mapper.GetComponents());
        mapper.Tick();
        Assert.Empty(mapper.GetComponents());
    }

    private interface GradientTarget : ILayoutElement
    {
    }
}
