/// <summary>
/// Marks a layout element that paints LEDs from their positions (a brush).
/// </summary>
public interface IPaintable
{
}
