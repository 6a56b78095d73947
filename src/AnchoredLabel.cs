using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;

/// <summary>
/// Colours by distance: the colour at a layout origin depends on how far it is from a centre point
/// placed inside the bounds by offset.
/// </summary>
public sealed class AnchoredLabel : RenderableItem, IPaintable, ILayoutElement, IItemSource2<ILayoutElement>
{
	private Anchor anchor;
	/// <summary>
	/// Offset is a fraction of width and height; the default of 0.5, 0.5 puts the centre in the
	/// middle of the bounds.
	/// </summary>
	private PointF offset = new PointF(0.5f, 0.5f);

	public AnchoredLabel() : base(1f, 1f)
	{
	}

	public AnchoredLabel(Anchor anchor) : base(1f, 1f)
	{
		SetAnchor(anchor);
	}

	public AnchoredLabel(PointF offset, Anchor anchor) : base(1f, 1f)
	{
		SetOffset(offset);
		SetAnchor(anchor);
	}

	public PointF GetOffset()
	{
		return offset;
	}

	public void SetOffset(PointF value)
	{
		offset = value;
	}

	public Anchor GetAnchor()
	{
		return anchor;
	}

	public void SetAnchor(Anchor value)
	{
		anchor = value;
	}

	/// <summary>
	/// Returns the anchor's colour at distance/maxDistance, where maxDistance is the farthest
	/// corner from the centre, so points inside the bounds map to 0..1. Example: bounds 0,0,100,50
	/// with the default offset give centre 50,25 and maxDistance √3125 ≈ 55.9; an origin at the
	/// centre gives 0 and one at a corner gives 1.
	/// </summary>
	protected override ArgbColor BuildGeometry(RectangleF bounds, ElementLayout layout)
	{
		// A null anchor returns transparent before any distance is computed.
		if (GetAnchor() == null)
		{
			return ArgbColor.Transparent();
		}
		PointF center = new PointF(bounds.X + bounds.Width * GetOffset().X, bounds.Y + bounds.Height * GetOffset().Y);
		// All four corners are measured because an off-centre offset changes which corner is
		// farthest. With zero-size bounds maxDistance is 0, and the float division yields NaN or
		// infinity, which is passed to GetColorAt unchanged.
		float maxDistance = Math.Max(
			Math.Max(
				Math.Max(
					GeometryHelper.Distance(bounds.Location, center),
					GeometryHelper.Distance(new PointF(bounds.X + bounds.Width, bounds.Y), center)),
				GeometryHelper.Distance(new PointF(bounds.X, bounds.Y + bounds.Height), center)),
			GeometryHelper.Distance(new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height), center));
		float ratio = GeometryHelper.Distance(layout.Origin(), center) / maxDistance;
		return GetAnchor().GetColorAt(ratio);
	}
}
