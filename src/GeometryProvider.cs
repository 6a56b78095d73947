/*
 * Caches a shape for an element and keeps its bounds and rendered geometry current. MarkDirty
 * records that work is pending, and Update recomputes the bounds, lets the subclass rebuild the
 * shape, and then passes that shape through any geometry effect found on the element.
 */
using System;
using System.Windows;
using System.Windows.Media;

public abstract class GeometryProvider<TElement> : AutomationPeerBase where TElement : Element
{
    private bool isDirty;
    protected Geometry geometry;

    protected abstract bool UpdateShape(TElement element);

    /// <summary>
    /// Returns true only when the provider goes from clean to dirty, so callers react once per
    /// batch of invalidations. The Geometry flag also discards the cached geometry.
    /// </summary>
    public bool MarkDirty(InvalidateFlags flags)
    {
        if ((flags & InvalidateFlags.Geometry) != 0)
        {
            this.geometry = null;
        }
        if (!this.isDirty)
        {
            this.isDirty = true;
            return true;
        }
        return false;
    }

    public bool Update(Element element, Rect bounds)
    {
        bool changed = false;
        if (element is TElement typed)
        {
            Rect layoutBounds = this.AdjustBounds(bounds, typed);
            // Layout bounds come from AdjustBounds, so a change in the element's half magnitude
            // counts as a change even when the incoming bounds stay the same.
            changed |= this.RenderBounds != bounds || this.LayoutBounds != layoutBounds;
            if (this.isDirty || changed)
            {
                this.RenderBounds = bounds;
                this.LayoutBounds = layoutBounds;
                changed |= this.UpdateShape(typed);
                // Receives the combined flag, so a shape change also invalidates the effect's
                // layout.
                changed |= this.ApplyEffect(typed, changed);
            }
        }
        // Cleared even when the element is not a TElement, so pending work is dropped in that
        // case.
        this.isDirty = false;
        return changed;
    }

    public Geometry RenderedGeometry { get; private set; }

    public Rect RenderBounds { get; private set; }

    public Rect LayoutBounds { get; private set; }

    private bool ApplyEffect(Element element, bool boundsChanged)
    {
        bool changed = false;
        Geometry result = this.geometry;
        GeometryEffect effect = DependencyExtensions.FindGeometryEffect(element);
        if ((object)effect != null)
        {
            if (boundsChanged)
            {
                changed = true;
                effect.Invalidate(InvalidateFlags.Layout);
            }
            if (effect.UpdateGeometry(this.geometry))
            {
                changed = true;
                result = effect.GetGeometry();
            }
        }
        // A change is reported only when the final geometry differs from the one rendered before.
        if (!object.Equals(this.RenderedGeometry, result))
        {
            changed = true;
            this.RenderedGeometry = result;
        }
        return changed;
    }

    protected virtual Rect AdjustBounds(Rect bounds, Element element)
    {
        // Shrinks the bounds on every side by half the element's magnitude, because the offset
        // passed to Inflate is negative.
        return PointMath.Inflate(bounds, -DependencyExtensions.GetHalfMagnitude(element));
    }
}
