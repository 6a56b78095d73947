/*
 * The geometry source of a GeometryShape (implemented by GeometryProvider<T>): it is marked dirty
 * by invalidations, brought up to date with the shape's arranged bounds, and then gives the
 * geometry to draw and the bounds it was laid out in. MarkDirty and Update report whether
 * anything changed.
 */
using System.Windows;
using System.Windows.Media;

public interface AutomationPeerBase
{
    bool MarkDirty(InvalidateFlags flags);

    bool Update(Element element, Rect bounds);

    Geometry RenderedGeometry { get; }

    Rect LayoutBounds { get; }
}
