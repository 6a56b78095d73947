/*
 * An effect that reshapes the outline of the geometry shape it is attached to (the attached,
 * inherited GeometryEffect property). The element the effect is set on becomes its owner; only
 * there does the shape's geometry source run it (DependencyExtensions.FindGeometryEffect), while
 * the same effect reaching descendants by inheritance is ignored. Invalidate marks the output
 * stale; UpdateGeometry then rebuilds it from the shape's geometry through the derived effect's
 * ApplyGeometry, which keeps the result in m_geometry.
 */
using System.Windows;
using System.Windows.Media;

public abstract class GeometryEffect : Freezable
{
    public static readonly DependencyProperty GeometryEffectProperty = DependencyProperty.RegisterAttached(
        "GeometryEffect", typeof(GeometryEffect), typeof(GeometryEffect),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnGeometryEffectChanged));

    /// <summary>
    /// The output of the last ApplyGeometry.
    /// </summary>
    protected Geometry m_geometry;

    private DependencyObject owner;

    /// <summary>
    /// Starts out set, so the first UpdateGeometry builds the output.
    /// </summary>
    private bool isInvalidated = true;

    public static GeometryEffect GetGeometryEffect(DependencyObject obj)
    {
        return (GeometryEffect)obj.GetValue(GeometryEffectProperty);
    }

    public DependencyObject GetOwner()
    {
        return owner;
    }

    public Geometry GetGeometry()
    {
        return m_geometry;
    }

    /// <summary>
    /// Returns true only when the effect goes from up to date to stale. The Geometry flag also
    /// drops the output, so ApplyGeometry starts from nothing.
    /// </summary>
    public bool Invalidate(InvalidateFlags flags)
    {
        if ((flags & InvalidateFlags.Geometry) != 0)
        {
            m_geometry = null;
        }
        if (isInvalidated)
        {
            return false;
        }
        isInvalidated = true;
        return true;
    }

    /// <summary>
    /// Rebuilds the output from input when the effect is stale and reports whether the output
    /// changed; an up-to-date effect keeps its output and returns false.
    /// </summary>
    public bool UpdateGeometry(Geometry input)
    {
        if (!isInvalidated)
        {
            return false;
        }
        isInvalidated = false;
        return ApplyGeometry(input);
    }

    public abstract bool IsEquivalentTo(GeometryEffect entity);

    protected abstract GeometryEffect CreateEmpty();

    protected abstract bool ApplyGeometry(Geometry geometry);

    protected override Freezable CreateInstanceCore()
    {
        return CreateEmpty();
    }

    private static void OnGeometryEffectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The old effect lets go of this element only if it was its owner; an effect that is
        // already owned elsewhere reaches this element by inheritance and is not taken over.
        if (e.OldValue is GeometryEffect oldEffect && Equals(oldEffect.owner, d))
        {
            oldEffect.owner = null;
        }
        if (e.NewValue is GeometryEffect newEffect && newEffect.owner == null)
        {
            newEffect.owner = d;
            newEffect.m_geometry = null;
            newEffect.isInvalidated = true;
        }
        if (d is GeometryShape shape)
        {
            shape.InvalidateGeometry(InvalidateFlags.Layout);
        }
    }
}
