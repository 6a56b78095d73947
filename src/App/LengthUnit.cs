namespace App
{
    /// <summary>
    /// How ArcShape.ArcThickness is measured: in pixels, or as a fraction of the arc's radius
    /// (1 fills the arc to its centre).
    /// </summary>
    public enum LengthUnit
    {
        Pixel,
        Percent
    }
}
