/// <summary>
/// How a layout element sees the LEDs: Relative moves their union to the origin, Absolute keeps
/// container coordinates.
/// </summary>
public enum LayoutMode
{
    Relative,
    Absolute
}
