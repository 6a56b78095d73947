/*
 * A WPF Shape whose outline comes from a geometry source built once through the abstract
 * CreateGeometry. Layout drives that source: measuring asks only for the stroke thickness, while
 * arranging passes the final size to the source and raises GeometryChanged when the source reports
 * a change. Stretch and StrokeThickness get type-specific defaults that affect rendering. The
 * explicit interface members pass through to the shape's own dependency properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

public abstract class GeometryShape : Shape, Element, IEffectHost {
    /// <summary>
    /// Created on first use by GetGeometrySource and kept for the shape's lifetime. Every geometry,
    /// layout-bounds and size query goes through it.
    /// </summary>
    private AutomationPeerBase geometrySource;
    private System.EventHandler geometryChanged;

    protected abstract AutomationPeerBase CreateGeometry();

    static GeometryShape()
    {
        // The overrides apply to this type only: Fill becomes the default Stretch, and both
        // properties are marked as affecting rendering.
        System.Windows.Shapes.Shape.StretchProperty.OverrideMetadata
            (
            /* forType = */ typeof(GeometryShape),
            /* typeMetadata = */ new RenderInvalidationMetadata
                (
                /* defaultValue = */ System.Windows.Media.Stretch.Fill,
                /* flags = */ MetadataFlags.AffectsRender
                )
            );
        System.Windows.Shapes.Shape.StrokeThicknessProperty.OverrideMetadata
            (
            /* forType = */ typeof(GeometryShape),
            /* typeMetadata = */ new RenderInvalidationMetadata
                (
                /* defaultValue = */ DefaultValues.StrokeThickness,
                /* flags = */ MetadataFlags.AffectsRender
                )
            );
    }

    /// <summary>
    /// Never returns null: when the source gives null, Geometry.Empty is returned instead, and that
    /// draws nothing.
    /// </summary>
    protected sealed override System.Windows.Media.Geometry DefiningGeometry
    {
        get
        {
            var geometry = this.GetGeometrySource().RenderedGeometry;
            return geometry ?? System.Windows.Media.Geometry.Empty;
        }
    }

    private AutomationPeerBase GetGeometrySource()
    {
        return
            this.geometrySource
            ??
            (this.geometrySource = this.CreateGeometry());
    }

    Stretch Element.GetStretch()
    {
        return this.Stretch;
    }

    Brush Element.GetStroke()
    {
        return this.Stroke;
    }

    double Element.GetStrokeThickness()
    {
        return this.StrokeThickness;
    }

    /// <summary>
    /// Adds the handler without a lock. It combines the handler into the last delegate it saw and
    /// swaps the result in with CompareExchange. If another thread changed the field in between,
    /// the returned value differs and the loop retries with it.
    /// </summary>
    public void AddGeometryChanged(System.EventHandler handler)
    {
        System.EventHandler handler_old = this.geometryChanged;
        System.EventHandler handler_current;
        do
        {
            handler_current = handler_old;
            System.EventHandler handler_new = (System.EventHandler)System.Delegate.Combine(handler_current, handler);

            handler_old = System.Threading.Interlocked.CompareExchange<System.EventHandler>
                (
                    /* location1 = */ ref this.geometryChanged,
                    /* value = */ handler_new,
                    /* comparand = */ handler_current
                );
        }
        while (handler_old != handler_current);
    }

    /// <summary>
    /// Works like AddGeometryChanged but uses Delegate.Remove. Removing a handler that was never
    /// added leaves the delegate unchanged.
    /// </summary>
    public void RemoveGeometryChanged(System.EventHandler handler)
    {
        System.EventHandler handler_old = this.geometryChanged;
        System.EventHandler handler_current;
        do
        {
            handler_current = handler_old;
            System.EventHandler handler_new = (System.EventHandler)System.Delegate.Remove(handler_current, handler);

            handler_old = System.Threading.Interlocked.CompareExchange<System.EventHandler>
                (
                    /* location1 = */ ref this.geometryChanged,
                    /* value = */ handler_new,
                    /* comparand = */ handler_current
                );
        }
        while (handler_old != handler_current);
    }

    /// <summary>
    /// Asks for a new arrange pass only when the source reports a change. That pass reaches
    /// ArrangeOverride, which gives the current size to the source.
    /// </summary>
    public void InvalidateGeometry(InvalidateFlags flags)
    {
        if (this
                .GetGeometrySource()
                .MarkDirty
                    (
                    /* flags = */ flags
                    )
            )
        {
            this.InvalidateArrange();
        }
    }

    /// <summary>
    /// Returns the margin that PointMath.ComputeMargin works out between the source's layout bounds
    /// and the bounds of the geometry WPF last rendered.
    /// </summary>
    public Thickness GetBoundsPadding()
    {
        var geometry = this.GetGeometrySource();
        Thickness layoutClipMargin =
            PointMath.ComputeMargin
                (
                    geometry.LayoutBounds,
                    this.RenderedGeometry.Bounds
                );
        return layoutClipMargin;
    }

    /// <summary>
    /// These go through the dependency properties, so changes made via IEffectHost get the same
    /// invalidation as ordinary property sets.
    /// </summary>
    Brush IEffectHost.GetFill()
    {
        return this.Fill;
    }

    void IEffectHost.SetFill(Brush value)
    {
        this.Fill = value;
    }

    Stretch IEffectHost.GetStretch()
    {
        return this.Stretch;
    }

    void IEffectHost.SetStretch(Stretch value)
    {
        this.Stretch = value;
    }

    Brush IEffectHost.GetStroke()
    {
        return this.Stroke;
    }

    void IEffectHost.SetStroke(Brush value)
    {
        this.Stroke = value;
    }

    double IEffectHost.GetStrokeThickness()
    {
        return this.StrokeThickness;
    }

    void IEffectHost.SetStrokeThickness(double value)
    {
        this.StrokeThickness = value;
    }

    protected override Size ArrangeOverride(Size size)
    {
        // The arranged size reaches the source first, and GeometryChanged is raised only if the
        // source reports a change. Returning the whole offered size lets the shape always fill its
        // slot.
        if (this.GetGeometrySource().Update
            (
            /* shape = */ this,
            /* newRenderSize = */ PointMath.FromSize(size)
            ))
        {
            this.OnGeometryChanged();
        }

        base.ArrangeOverride(size);
        return size;
    }

    protected override Size MeasureOverride(Size constraint)
    {
        // Asks only for a square the size of the stroke thickness and leaves the real size to
        // arrange. For example, a thickness of 2 gives a desired size of 2 by 2.
        return
            new System.Windows.Size
                (
                this.StrokeThickness,
                this.StrokeThickness
                );
    }

    private void OnGeometryChanged()
    {
        // Copying the delegate to a local stops a concurrent removal from clearing it between the
        // null check and the call.
        var handler = this.geometryChanged;
        if (handler != null)
        {
            handler(/*sender:*/
                     this, System.EventArgs.Empty);
        }
    }
}
