namespace App
{
    /// <summary>
    /// What ArcAutomationPeer builds an arc from: the stroke settings of Element and the arc's
    /// angles (degrees, 0 at the top, clockwise) and band thickness.
    /// </summary>
    public interface IShapeRendering : Element
    {
        double StartAngle { get; }

        double EndAngle { get; }

        double ArcThickness { get; }

        LengthUnit ArcThicknessUnit { get; }
    }
}
