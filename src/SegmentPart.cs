/*
 * A place on a SplineCurve where SegmentMath.ProcessSegments stopped: the piece it lies on (the
 * piece from point index to point index + 1), how far along that piece as a fraction, why the walk
 * stopped there, and what was left of the distance asked for.
 */
using System.Collections.Generic;
using System.Windows;

internal sealed class SegmentPart
{
	private readonly Curve curve;

	private readonly int index;

	private readonly double ratio;

	private readonly double offset;

	public SegmentPart(Curve curve, int index, double ratio, double offset)
	{
		this.curve = curve;
		this.index = index;
		this.ratio = ratio;
		this.offset = offset;
	}

	public Curve GetCurve()
	{
		return curve;
	}

	/// <summary>
	/// The distance still to walk: 0 for a sample, the rest of the step at a corner, the unused
	/// rest at the end.
	/// </summary>
	public double GetOffset()
	{
		return offset;
	}

	/// <summary>
	/// The point of the place on the polyline given by points (the curve's GetPoints()).
	/// </summary>
	public Point InterpolatePoint(IList<Point> points)
	{
		if (index + 1 >= points.Count)
		{
			return points[index];
		}
		return PointMath.Lerp(points[index], points[index + 1], ratio);
	}

	/// <summary>
	/// The unit tangent at the place. Within smoothing of a vertex the directions of the two
	/// pieces meeting there are blended, half and half at the vertex itself; smoothing 0 gives the
	/// direction of the piece the place lies on.
	/// </summary>
	public Vector GetTransform(SplineCurve spline, double smoothing)
	{
		Vector direction = spline.GetDirection(index);
		if (smoothing <= 0.0 || spline.GetSegmentCount() == 0)
		{
			return direction;
		}
		double length = spline.GetSegmentLength(index);
		double fromStart = ratio * length;
		double toEnd = length - fromStart;
		Vector blended = direction;
		if (index > 0 && fromStart < smoothing)
		{
			double weight = 0.5 + 0.5 * fromStart / smoothing;
			blended = spline.GetDirection(index - 1) * (1.0 - weight) + direction * weight;
		}
		else if (index + 1 < spline.GetSegmentCount() && toEnd < smoothing)
		{
			double weight = 0.5 + 0.5 * toEnd / smoothing;
			blended = spline.GetDirection(index + 1) * (1.0 - weight) + direction * weight;
		}
		if (blended.Length == 0.0)
		{
			return direction;
		}
		blended.Normalize();
		return blended;
	}
}
