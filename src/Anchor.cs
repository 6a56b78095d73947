/// <summary>
/// A colour source along one axis: the colour at a position, 0 to 1 for points inside the area.
/// </summary>
public interface Anchor
{
    ArgbColor GetColorAt(float position);
}
