/*
 * Turns a point's position into a colour. The angle from a center to the layout origin, minus a
 * start angle, becomes a fraction of a full turn, and that fraction is looked up in the source
 * map. The center is stored as fractions of the rectangle's width and height, and the start angle
 * is in radians.
 */
using System;
using System.Drawing;

/// <summary>
/// Maps the angle of a point around a relative center to a position on a
/// source map.
/// </summary>
public sealed class AngleSweepMapper : RenderableItem, IPaintable, ILayoutElement, IItemSource2<ILayoutElement>
{
    private Anchor sourceMap;
    /// <summary>
    /// With a default of minus a quarter turn, fraction 0 lies straight above the center when y
    /// grows downward.
    /// </summary>
    private float startAngle = -MathF.PI / 2.0f;
    private PointF center = new(0.5f, 0.5f);

    /// <summary>
    /// Initializes a new instance of the <see cref="AngleSweepMapper"/> class.
    /// </summary>
    public AngleSweepMapper()
        : base(1.0f, 1.0f)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AngleSweepMapper"/> class.
    /// </summary>
    public AngleSweepMapper(Anchor sourceMap)
        : base(1.0f, 1.0f)
    {
        this.SetSourceMap(sourceMap);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AngleSweepMapper"/> class.
    /// </summary>
    public AngleSweepMapper(PointF center, Anchor sourceMap)
        : base(1.0f, 1.0f)
    {
        this.SetCenter(center);
        this.SetSourceMap(sourceMap);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AngleSweepMapper"/> class.
    /// </summary>
    public AngleSweepMapper(PointF center, float startAngle, Anchor sourceMap)
        : base(1.0f, 1.0f)
    {
        this.SetCenter(center);
        this.SetAngleOffset(startAngle);
        this.SetSourceMap(sourceMap);
    }

    public float GetAngleOffset() => this.startAngle;

    public void SetAngleOffset(float value) => this.startAngle = value;

    public PointF GetCenter() => this.center;

    public void SetCenter(PointF value) => this.center = value;

    public Anchor GetSourceMap() => this.sourceMap;

    public void SetSourceMap(Anchor value) => this.sourceMap = value;

    /// <inheritdoc />
    protected override ArgbColor BuildGeometry(RectangleF rectangle, ElementLayout layout)
    {
        // The center uses only the width and height, not the rectangle's X and Y, so it is
        // measured from (0, 0).
        float centerX = rectangle.Width * this.GetCenter().X;
        float centerY = rectangle.Height * this.GetCenter().Y;

        double atan2 = Math.Atan2(layout.Origin().Y - centerY, layout.Origin().X - centerX) - this.GetAngleOffset();

        if (atan2 < 0)
        {
            atan2 += Math.Tau;
        }

        // Example with the default offset in a 100 by 100 rectangle: the origin (100, 50) gives
        // atan2 0, and 0 minus -π/2 is π/2, so the value is 0.25. With this offset every result
        // falls in [0, 1).
        float value = (float)(atan2 / Math.Tau);

        return this.GetSourceMap().GetColorAt(value);
    }
}
