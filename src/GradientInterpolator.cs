/*
 * Returns the colour at a position along a set of colour stops. The stops are sorted by scale, and
 * the result is a linear blend of the two stops on either side of the position.
 */
using System;
using System.Linq;

/// <summary>
/// 支持颜色线性插值
/// </summary>
public sealed class GradientInterpolator : ConstrainedSeries
{
    public override ArgbColor GetColorAt(float position)
    {
        if (GetItems().Count == 0)
        {
            return ArgbColor.Transparent();
        }
        if (GetItems().Count == 1)
        {
            return GetItems().First().GetCurve();
        }
        var sorted = GetItems().OrderBy(x => x.GetScale()).ToList();
        ScaledCurve lower;
        ScaledCurve upper;
        // With GetFlag set, scales wrap with period 1. For example, with stops at 0.2 and 0.8 and
        // position 0.9, lower is the stop at 0.8 and upper is the first stop moved to 1.2, so
        // ratio is 0.1/0.4 = 0.25.
        if (GetFlag())
        {
            lower = sorted.LastOrDefault(x => x.GetScale() <= position);
            if (lower == null)
            {
                var last = sorted[sorted.Count - 1];
                lower = new ScaledCurve(last.GetScale() - 1, last.GetCurve());
            }
            upper = sorted.FirstOrDefault(x => x.GetScale() >= position);
            if (upper == null)
            {
                var first = sorted[0];
                upper = new ScaledCurve(first.GetScale() + 1, first.GetCurve());
            }
        }
        else
        {
            // Last and First throw when no stop qualifies, so the clamped position must lie
            // between the smallest and largest scales.
            position = ClampToRange(position);
            lower = sorted.Last(x => x.GetScale() <= position);
            upper = sorted.First(x => x.GetScale() >= position);
        }
        float ratio = 0;
        // When both neighbours share a scale, as when the position sits exactly on a stop, ratio
        // stays 0 and the lower colour is returned.
        if (!(lower.GetScale().Equals(upper.GetScale())))
        {
            var offset = position - lower.GetScale();
            var span = upper.GetScale() - lower.GetScale();
            ratio = offset / span;
        }
        ArgbColor a = upper.GetCurve();
        ArgbColor b = lower.GetCurve();
        // Each channel is truncated to a byte, so a red of 200 moving toward 100 at ratio 0.25
        // gives 175.
        return new ArgbColor
                    ((byte) ((a.GetAlpha() - b.GetAlpha()) * ratio + b.GetAlpha()),
                    (byte) ((a.GetRed() - b.GetRed()) * ratio + b.GetRed()),
                    (byte) ((a.GetGreen() - b.GetGreen()) * ratio + b.GetGreen()),
                    (byte) ((a.GetBlue() - b.GetBlue()) * ratio + b.GetBlue()));
    }
}
