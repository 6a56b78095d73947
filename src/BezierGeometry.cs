/*
 * One cubic Bézier piece of a path outline, held by its four control points. A straight piece is
 * a cubic too, its inner control points on the line a third and two thirds of the way, so that
 * every segment kind of a figure can be handled the same way.
 */
using System.Collections.Generic;
using System.Windows;

internal sealed class BezierGeometry
{
	private readonly Point[] controlPoints;

	public BezierGeometry(Point start, Point control1, Point control2, Point end)
	{
		controlPoints = new[] { start, control1, control2, end };
	}

	/// <summary>
	/// The straight piece from start to end.
	/// </summary>
	public static BezierGeometry Create(Point start, Point end)
	{
		return new BezierGeometry(start, PointMath.Lerp(start, end, 1.0 / 3.0), PointMath.Lerp(start, end, 2.0 / 3.0), end);
	}

	/// <summary>
	/// Start point, the two inner control points, end point.
	/// </summary>
	public IList<Point> GetControlPoints()
	{
		return controlPoints;
	}

	/// <summary>
	/// Appends the piece's points after its start point (which the caller already holds) to
	/// points, no farther than tolerance from the curve (0 or less: a quarter unit), and ends with
	/// the exact end point. parameters, when not null, gets each point's curve parameter.
	/// </summary>
	public void Flatten(IList<Point> points, double tolerance, IList<double> parameters)
	{
		BezierFlattener.Flatten(controlPoints, tolerance, points, true, parameters);
	}
}
