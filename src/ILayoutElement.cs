/*
 * Contract for a layout element that keeps a mode, zoom and rotation, exposes its children, bounds
 * and a layout-to-color map, and arranges given items within a rectangle.
 */
using System.Collections.Generic;
using System.Drawing;

public interface ILayoutElement : IItemSource2<ILayoutElement>
{
    LayoutMode GetMode();
    void SetMode(LayoutMode mode);
    float GetZoom();
    void SetZoom(float zoom);
    float GetRotation();
    void SetRotation(float rotation);
    IList<ColorModifier> GetChildren();
    RectangleF GetBounds();
    System.Collections.Generic.Dictionary<ElementLayout, ArgbColor> GetCellMap();
    void ArrangeItems(System.Drawing.RectangleF bounds, System.Collections.Generic.IEnumerable<ElementLayout> items);
    void Invalidate();
}
