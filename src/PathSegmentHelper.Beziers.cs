/*
 * Every kind of WPF path segment as a run of cubic Béziers: lines as straight cubics, quadratics
 * raised to cubics, arcs cut into quarter turns or less.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

internal static partial class PathSegmentHelper
{
	/// <summary>
	/// The segment from startPoint as cubic Béziers, each starting where the one before ended. A
	/// poly segment's trailing incomplete group of points is ignored; an arc to its own start
	/// gives none.
	/// </summary>
	public static IEnumerable<BezierGeometry> ToBezierSegments(PathSegment segment, Point startPoint)
	{
		List<BezierGeometry> result = new List<BezierGeometry>();
		Point from = startPoint;
		switch (segment)
		{
			case LineSegment line:
				result.Add(BezierGeometry.Create(from, line.Point));
				break;
			case PolyLineSegment polyLine:
				foreach (Point point in polyLine.Points)
				{
					result.Add(BezierGeometry.Create(from, point));
					from = point;
				}
				break;
			case QuadraticBezierSegment quadratic:
				result.Add(FromQuadratic(from, quadratic.Point1, quadratic.Point2));
				break;
			case PolyQuadraticBezierSegment polyQuadratic:
				{
					PointCollection points = polyQuadratic.Points;
					for (int i = 0; i + 1 < points.Count; i += 2)
					{
						result.Add(FromQuadratic(from, points[i], points[i + 1]));
						from = points[i + 1];
					}
					break;
				}
			case BezierSegment bezier:
				result.Add(new BezierGeometry(from, bezier.Point1, bezier.Point2, bezier.Point3));
				break;
			case PolyBezierSegment polyBezier:
				AddCubics(from, polyBezier.Points, result);
				break;
			case ArcSegment arc:
				AddCubics(from, ArcToBezierPoints(from, arc), result);
				break;
			default:
				throw new NotSupportedException(segment.GetType().Name);
		}
		return result;
	}

	/// <summary>
	/// Degree elevation: the cubic's inner points lie two thirds of the way from each end toward
	/// the quadratic's control point, and it traces the same curve.
	/// </summary>
	private static BezierGeometry FromQuadratic(Point start, Point control, Point end)
	{
		return new BezierGeometry(start, PointMath.Lerp(start, control, 2.0 / 3.0), PointMath.Lerp(control, end, 1.0 / 3.0), end);
	}

	private static void AddCubics(Point start, IList<Point> controlPoints, List<BezierGeometry> result)
	{
		Point from = start;
		for (int i = 0; i + 2 < controlPoints.Count; i += 3)
		{
			result.Add(new BezierGeometry(from, controlPoints[i], controlPoints[i + 1], controlPoints[i + 2]));
			from = controlPoints[i + 2];
		}
	}
}
