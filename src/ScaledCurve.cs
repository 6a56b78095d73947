/// <summary>
/// A gradient stop: a colour at a position (scale) along the gradient.
/// </summary>
public sealed class ScaledCurve
{
    private readonly float scale;
    private readonly ArgbColor curve;

    public ScaledCurve(float scale, ArgbColor curve)
    {
        this.scale = scale;
        this.curve = curve;
    }

    public float GetScale() => scale;

    public ArgbColor GetCurve() => curve;
}
