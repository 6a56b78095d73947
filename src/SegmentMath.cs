/*
 * Walks a polyline (SplineCurve) by arc length. The caller's callback gets each place the walk
 * stops at (SegmentPart) and returns how much farther to go, or NaN to stop: this way a caller
 * puts marks along the outline at whatever spacing it likes.
 */
using System;
using System.Windows;

internal static class SegmentMath
{
	/// <summary>
	/// Walks startDistance from the polyline's first point and reports that place as a Sample,
	/// then walks each distance the callback returns (a negative one counts as 0) and reports
	/// where it stopped: a Sample where the distance ran out, a Corner at each vertex passed where
	/// the polyline turns by more than cornerAngle (radians), with the rest of the distance as
	/// its offset, and End, with the distance left over, when the polyline ends first. The walk
	/// stops after End or when the callback returns NaN.
	/// </summary>
	public static void ProcessSegments(SplineCurve curve, double startDistance, double cornerAngle, Func<SegmentPart, double> callback)
	{
		int count = curve.GetSegmentCount();
		int index = 0;
		double position = 0.0;
		double remaining = Math.Max(0.0, startDistance);
		Vector lastDirection = default(Vector);
		bool hasDirection = false;
		// The walk to the start point reports no corners.
		bool reportCorners = false;
		while (true)
		{
			SegmentPart part = null;
			while (part == null)
			{
				if (count == 0)
				{
					part = new SegmentPart(Curve.End, 0, 0.0, remaining);
					break;
				}
				double length = curve.GetSegmentLength(index);
				if (length > 0.0 && remaining <= length - position)
				{
					position += remaining;
					part = new SegmentPart(Curve.Sample, index, position / length, 0.0);
					break;
				}
				remaining -= length - position;
				if (index + 1 >= count)
				{
					part = new SegmentPart(Curve.End, index, 1.0, remaining);
					break;
				}
				if (length > 0.0)
				{
					lastDirection = curve.GetDirection(index);
					hasDirection = true;
				}
				index++;
				position = 0.0;
				if (reportCorners && hasDirection && curve.GetSegmentLength(index) > 0.0)
				{
					double cosine = Math.Max(-1.0, Math.Min(1.0, PointMath.Dot(lastDirection, curve.GetDirection(index))));
					if (Math.Acos(cosine) > cornerAngle)
					{
						part = new SegmentPart(Curve.Corner, index, 0.0, remaining);
					}
				}
			}
			reportCorners = true;
			double next = callback(part);
			if (double.IsNaN(next) || part.GetCurve() == Curve.End)
			{
				return;
			}
			remaining = Math.Max(0.0, next);
		}
	}
}
