/*
 * Works on single WPF path segments, whose start point lives outside them (in the figure or the
 * segment before): the last point a segment reaches, the segment moved through a transform, its
 * flattening into points within a tolerance (Béziers through BezierFlattener, arcs as Béziers
 * first), and the writing of a run of points into a polyline segment of a collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

internal static partial class PathSegmentHelper
{
	/// <summary>
	/// The point the segment ends at. A poly segment without points has none and throws.
	/// </summary>
	public static Point GetLastPoint(PathSegment segment)
	{
		switch (segment)
		{
			case LineSegment line:
				return line.Point;
			case PolyLineSegment polyLine:
				return polyLine.Points[polyLine.Points.Count - 1];
			case BezierSegment bezier:
				return bezier.Point3;
			case PolyBezierSegment polyBezier:
				return polyBezier.Points[polyBezier.Points.Count - 1];
			case QuadraticBezierSegment quadratic:
				return quadratic.Point2;
			case PolyQuadraticBezierSegment polyQuadratic:
				return polyQuadratic.Points[polyQuadratic.Points.Count - 1];
			case ArcSegment arc:
				return arc.Point;
			default:
				throw new NotSupportedException(segment.GetType().Name);
		}
	}

	/// <summary>
	/// The segment with all its points passed through transform. An identity transform gives the
	/// segment itself; otherwise a new segment of the same kind is made, except that an arc
	/// becomes a poly-Bézier, because a transformed arc is in general no longer an arc.
	/// </summary>
	public static PathSegment Transform(PathSegment segment, Point start, GeneralTransform transform)
	{
		if (transform is Transform plain && plain.Value.IsIdentity)
		{
			return segment;
		}
		PathSegment result;
		switch (segment)
		{
			case LineSegment line:
				result = new LineSegment(transform.Transform(line.Point), line.IsStroked);
				break;
			case PolyLineSegment polyLine:
				result = new PolyLineSegment(polyLine.Points.Select(transform.Transform), polyLine.IsStroked);
				break;
			case BezierSegment bezier:
				result = new BezierSegment(transform.Transform(bezier.Point1), transform.Transform(bezier.Point2), transform.Transform(bezier.Point3), bezier.IsStroked);
				break;
			case PolyBezierSegment polyBezier:
				result = new PolyBezierSegment(polyBezier.Points.Select(transform.Transform), polyBezier.IsStroked);
				break;
			case QuadraticBezierSegment quadratic:
				result = new QuadraticBezierSegment(transform.Transform(quadratic.Point1), transform.Transform(quadratic.Point2), quadratic.IsStroked);
				break;
			case PolyQuadraticBezierSegment polyQuadratic:
				result = new PolyQuadraticBezierSegment(polyQuadratic.Points.Select(transform.Transform), polyQuadratic.IsStroked);
				break;
			case ArcSegment arc:
				result = new PolyBezierSegment(ArcToBezierPoints(start, arc).Select(transform.Transform), arc.IsStroked);
				break;
			default:
				throw new NotSupportedException(segment.GetType().Name);
		}
		result.IsSmoothJoin = segment.IsSmoothJoin;
		return result;
	}

	/// <summary>
	/// Adds the points of the segment, not its start point, to points; curves are cut into lines
	/// no farther than tolerance from them.
	/// </summary>
	public static void Flatten(PathSegment segment, IList<Point> points, Point start, double tolerance)
	{
		switch (segment)
		{
			case LineSegment line:
				points.Add(line.Point);
				break;
			case PolyLineSegment polyLine:
				foreach (Point point in polyLine.Points)
				{
					points.Add(point);
				}
				break;
			case BezierSegment bezier:
				BezierFlattener.Flatten(new[] { start, bezier.Point1, bezier.Point2, bezier.Point3 }, tolerance, points, true, null);
				break;
			case PolyBezierSegment polyBezier:
				FlattenCubics(start, polyBezier.Points.ToList(), points, tolerance);
				break;
			case QuadraticBezierSegment quadratic:
				BezierFlattener.FlattenQuadratic(new[] { start, quadratic.Point1, quadratic.Point2 }, tolerance, points, true, null);
				break;
			case PolyQuadraticBezierSegment polyQuadratic:
				{
					Point from = start;
					PointCollection list = polyQuadratic.Points;
					for (int i = 0; i + 1 < list.Count; i += 2)
					{
						BezierFlattener.FlattenQuadratic(new[] { from, list[i], list[i + 1] }, tolerance, points, true, null);
						from = list[i + 1];
					}
					break;
				}
			case ArcSegment arc:
				FlattenCubics(start, ArcToBezierPoints(start, arc), points, tolerance);
				break;
			default:
				throw new NotSupportedException(segment.GetType().Name);
		}
	}

	/// <summary>
	/// Makes segments[index] a PolyLineSegment holding exactly count points of points, from
	/// start on, and reports whether anything had to change.
	/// </summary>
	public static bool SetPolyline(IList<PathSegment> segments, int index, IList<Point> points, int start, int count)
	{
		bool changed = PointMath.Ensure(out PolyLineSegment polyLine, (System.Collections.IList)segments, index, () => new PolyLineSegment());
		PointCollection target = polyLine.Points;
		while (target.Count > count)
		{
			target.RemoveAt(target.Count - 1);
			changed = true;
		}
		for (int i = 0; i < count; i++)
		{
			Point point = points[start + i];
			if (i == target.Count)
			{
				target.Add(point);
				changed = true;
			}
			else if (target[i] != point)
			{
				target[i] = point;
				changed = true;
			}
		}
		return changed;
	}

	/// <summary>
	/// Flattens cubic Béziers given as control-point triples, each starting where the one before
	/// ended. A trailing incomplete triple is ignored.
	/// </summary>
	private static void FlattenCubics(Point start, IList<Point> controlPoints, IList<Point> points, double tolerance)
	{
		Point from = start;
		for (int i = 0; i + 2 < controlPoints.Count; i += 3)
		{
			BezierFlattener.Flatten(new[] { from, controlPoints[i], controlPoints[i + 1], controlPoints[i + 2] }, tolerance, points, true, null);
			from = controlPoints[i + 2];
		}
	}

	/// <summary>
	/// The arc from start as cubic Béziers, as control-point triples, one per quarter turn or
	/// less (the endpoint-to-centre conversion of elliptical arcs). An arc to its own start draws
	/// nothing; a zero radius makes it a straight line.
	/// </summary>
	private static List<Point> ArcToBezierPoints(Point start, ArcSegment arc)
	{
		List<Point> result = new List<Point>();
		Point end = arc.Point;
		if (start == end)
		{
			return result;
		}
		double rx = Math.Abs(arc.Size.Width);
		double ry = Math.Abs(arc.Size.Height);
		if (rx == 0.0 || ry == 0.0)
		{
			result.Add(start);
			result.Add(end);
			result.Add(end);
			return result;
		}
		double phi = arc.RotationAngle * Math.PI / 180.0;
		double cos = Math.Cos(phi);
		double sin = Math.Sin(phi);
		double dx = (start.X - end.X) / 2.0;
		double dy = (start.Y - end.Y) / 2.0;
		double x1 = cos * dx + sin * dy;
		double y1 = -sin * dx + cos * dy;
		// Radii too small to join the two points grow just enough to do so.
		double lambda = x1 * x1 / (rx * rx) + y1 * y1 / (ry * ry);
		if (lambda > 1.0)
		{
			rx *= Math.Sqrt(lambda);
			ry *= Math.Sqrt(lambda);
		}
		bool clockwise = arc.SweepDirection == SweepDirection.Clockwise;
		double numerator = rx * rx * ry * ry - rx * rx * y1 * y1 - ry * ry * x1 * x1;
		double denominator = rx * rx * y1 * y1 + ry * ry * x1 * x1;
		double coefficient = Math.Sqrt(Math.Max(0.0, numerator / denominator));
		if (arc.IsLargeArc == clockwise)
		{
			coefficient = -coefficient;
		}
		double cx1 = coefficient * rx * y1 / ry;
		double cy1 = -coefficient * ry * x1 / rx;
		double cx = cos * cx1 - sin * cy1 + (start.X + end.X) / 2.0;
		double cy = sin * cx1 + cos * cy1 + (start.Y + end.Y) / 2.0;
		double theta = Math.Atan2((y1 - cy1) / ry, (x1 - cx1) / rx);
		double thetaEnd = Math.Atan2((-y1 - cy1) / ry, (-x1 - cx1) / rx);
		double sweep = thetaEnd - theta;
		if (clockwise && sweep < 0.0)
		{
			sweep += 2.0 * Math.PI;
		}
		else if (!clockwise && sweep > 0.0)
		{
			sweep -= 2.0 * Math.PI;
		}
		int count = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / (Math.PI / 2.0) - 1e-9));
		double step = sweep / count;
		double k = 4.0 / 3.0 * Math.Tan(step / 4.0);
		for (int i = 0; i < count; i++)
		{
			double t1 = theta + step * i;
			double t2 = t1 + step;
			Point p1 = EllipsePoint(cx, cy, rx, ry, cos, sin, t1);
			Point p2 = EllipsePoint(cx, cy, rx, ry, cos, sin, t2);
			Vector d1 = EllipseTangent(rx, ry, cos, sin, t1);
			Vector d2 = EllipseTangent(rx, ry, cos, sin, t2);
			result.Add(p1 + k * d1);
			result.Add(p2 - k * d2);
			result.Add(i == count - 1 ? end : p2);
		}
		return result;
	}

	private static Point EllipsePoint(double cx, double cy, double rx, double ry, double cos, double sin, double t)
	{
		return new Point(cx + rx * cos * Math.Cos(t) - ry * sin * Math.Sin(t), cy + rx * sin * Math.Cos(t) + ry * cos * Math.Sin(t));
	}

	private static Vector EllipseTangent(double rx, double ry, double cos, double sin, double t)
	{
		return new Vector(-rx * cos * Math.Sin(t) - ry * sin * Math.Cos(t), -rx * sin * Math.Sin(t) + ry * cos * Math.Cos(t));
	}
}
