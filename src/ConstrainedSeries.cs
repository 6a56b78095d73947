/*
 * Base of the gradients: a list of colour stops, a wrap flag, and clamping of a position to the
 * range the stops cover.
 */
using System.Collections.Generic;
using System.Linq;

public abstract class ConstrainedSeries : Anchor
{
    private readonly List<ScaledCurve> items = new List<ScaledCurve>();
    private bool flag;

    public IList<ScaledCurve> GetItems() => items;

    /// <summary>
    /// True when the gradient wraps: positions repeat with period 1.
    /// </summary>
    public bool GetFlag() => flag;

    public void SetFlag(bool value) => flag = value;

    /// <summary>
    /// Clamps a position to the smallest and largest stop scale.
    /// </summary>
    protected float ClampToRange(float position)
    {
        float max = GetItems().Max(item => item.GetScale());
        if (position > max)
        {
            return max;
        }

        float min = GetItems().Min(item => item.GetScale());
        return position < min ? min : position;
    }

    public abstract ArgbColor GetColorAt(float position);
}
