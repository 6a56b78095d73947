/*
 * Holds the zoom, rotation, viewport and colour modifiers for a renderable item, along with a map
 * from layout cells to colours. ArrangeItems rebuilds the map from the subclass's BuildGeometry,
 * and Invalidate then recolours each stored cell through AdjustColor. Invalidate has no effect
 * until ArrangeItems has filled the map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

public abstract class RenderableItem : TimerCollection<ILayoutElement>, ILayoutElement, IItemSource2<ILayoutElement>
{
    private LayoutMode _mode;
    private float _zoom;
    private float _rotation;
    private RectangleF _bounds;
    private readonly IList<ColorModifier> _children = new List<ColorModifier>();
    private readonly Dictionary<ElementLayout, ArgbColor> _cellMap = new Dictionary<ElementLayout, ArgbColor>();

    /// <summary>
    /// Both defaults are 1, the top of the clamp range used in AdjustColor, so they leave
    /// brightness and alpha unscaled.
    /// </summary>
    protected RenderableItem(float zoom = 1f, float rotation = 1f)
    {
        SetZoom(zoom);
        SetRotation(rotation);
    }

    protected abstract ArgbColor BuildGeometry(RectangleF viewport, ElementLayout layout);

    public LayoutMode GetMode()
    {
        return _mode;
    }

    public void SetMode(LayoutMode mode)
    {
        _mode = mode;
    }

    public float GetZoom()
    {
        return _zoom;
    }

    public void SetZoom(float zoom)
    {
        _zoom = zoom;
    }

    public float GetRotation()
    {
        return _rotation;
    }

    public void SetRotation(float rotation)
    {
        _rotation = rotation;
    }

    public IList<ColorModifier> GetChildren()
    {
        return _children;
    }

    public RectangleF GetBounds()
    {
        return _bounds;
    }

    protected void SetViewport(RectangleF viewport)
    {
        _bounds = viewport;
    }

    public Dictionary<ElementLayout, ArgbColor> GetCellMap()
    {
        return _cellMap;
    }

    protected override ILayoutElement GetHost()
    {
        return this;
    }

    public virtual void ArrangeItems(RectangleF viewport, IEnumerable<ElementLayout> items)
    {
        SetViewport(viewport);
        // The map is cleared first, so cells not in the new set do not survive the rearrangement.
        GetCellMap().Clear();
        foreach (var item in items)
        {
            GetCellMap()[item] = new ArgbColor(BuildGeometry(viewport, item));
        }
    }

    public virtual void Invalidate()
    {
        // A snapshot of the keys is taken so the map can be rewritten while looping.
        foreach (var key in GetCellMap().Keys.ToList())
        {
            GetCellMap()[key] = AdjustColor(GetCellMap()[key]);
        }
    }

    protected virtual ArgbColor AdjustColor(ArgbColor color)
    {
        foreach (var child in GetChildren())
        {
            child.Apply(color);
        }

        // Zoom is clamped to 0 through 1 and scales brightness, so a zoom of 2 leaves brightness
        // unchanged and 0.5 halves it.
        float brightness = ColorExtensions.GetBrightness(color) * Math.Clamp(GetZoom(), 0f, 1f);
        float opacity = color.GetAlpha();
        // Alpha is the colour's alpha scaled by clamped rotation, so alpha 200 with rotation
        // 0.5 gives alpha 100.
        byte alpha = (byte)(opacity * Math.Clamp(GetRotation(), 0f, 1f));
        return ColorExtensions.FromHsv(ColorExtensions.GetHue(color), ColorExtensions.GetSaturation(color), brightness, alpha);
    }
}
