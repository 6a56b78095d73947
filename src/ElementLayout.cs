/*
 * One LED as a layout element sees it: the LED id and its rectangle in the element's coordinates.
 * The origin, where the element samples its colour, is the centre of the rectangle.
 */
using System.Drawing;
using App;

public sealed class ElementLayout
{
    private readonly Fragment element;
    private readonly RectangleF bounds;

    public ElementLayout(Fragment element, RectangleF bounds)
    {
        this.element = element;
        this.bounds = bounds;
    }

    public Fragment Element() => element;

    public PointF Origin() => new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
}
