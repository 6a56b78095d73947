/*
 * A polyline to be walked by arc length (SegmentMath.ProcessSegments): its points, the length of
 * each piece between two points, and the unit direction of each piece.
 */
using System.Collections.Generic;
using System.Windows;

internal sealed class SplineCurve
{
	private readonly IList<Point> points;

	private readonly double[] lengths;

	private readonly double totalLength;

	/// <summary>
	/// Keeps points itself (not a copy), so it must not change while the curve is in use.
	/// </summary>
	public SplineCurve(IList<Point> points)
	{
		this.points = points;
		lengths = new double[System.Math.Max(0, points.Count - 1)];
		for (int i = 0; i < lengths.Length; i++)
		{
			lengths[i] = PointMath.Distance(points[i], points[i + 1]);
			totalLength += lengths[i];
		}
	}

	public IList<Point> GetPoints()
	{
		return points;
	}

	public double GetTotalLength()
	{
		return totalLength;
	}

	/// <summary>
	/// The number of pieces, one less than the number of points (none for fewer than two).
	/// </summary>
	internal int GetSegmentCount()
	{
		return lengths.Length;
	}

	internal double GetSegmentLength(int index)
	{
		return lengths[index];
	}

	/// <summary>
	/// The unit direction of piece index. A piece of no length takes that of the nearest piece
	/// with length after it, else before it; a polyline without length gives the zero vector.
	/// </summary>
	internal Vector GetDirection(int index)
	{
		for (int i = index; i < lengths.Length; i++)
		{
			if (lengths[i] > 0.0)
			{
				return PointMath.Subtract(points[i + 1], points[i]) / lengths[i];
			}
		}
		for (int i = index - 1; i >= 0; i--)
		{
			if (lengths[i] > 0.0)
			{
				return PointMath.Subtract(points[i + 1], points[i]) / lengths[i];
			}
		}
		return new Vector(0.0, 0.0);
	}
}
