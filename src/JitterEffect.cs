using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

public sealed class JitterEffect : GeometryEffect
{
	private readonly long seed;

	protected override GeometryEffect CreateEmpty()
	{
		return new JitterEffect();
	}

	/// <summary>
	/// Index 0 is never moved, so each sampled run keeps its first point. Each other point moves by
	/// a NextCentered value scaled by radius along its tangent, and by a NextUniform value in
	/// 0..radius along the tangent's perpendicular (-Y, X).
	/// </summary>
	private static void ApplyJitter(JitterRandom random, double radius, IList<Point> points, IList<Vector> unitTangents)
	{
		int count = points.Count;
		int num = 1;
		while (num < count)
		{
			double num2 = random.NextUniform(0.0, radius);
			double num3 = random.NextCentered(-0.5, 0.5) * radius;
			Point point = points[num];
			Vector vector = unitTangents[num];
			Vector vector2 = unitTangents[num];
			Point point2 = points[num];
			Vector vector3 = unitTangents[num];
			Vector vector4 = unitTangents[num];
			points[num] = new Point(point.X + vector.X * num3 - vector2.Y * num2, point2.Y + vector3.X * num2 + vector4.Y * num3);
			num++;
		}
	}

	/// <summary>
	/// Any JitterEffect counts as equivalent, whatever its seed.
	/// </summary>
	public override bool IsEquivalentTo(GeometryEffect entity)
	{
		return entity is JitterEffect;
	}

	/// <summary>
	/// Yields the figure's segments as beziers and tracks the last control point. A closed figure
	/// then gets an extra bezier from that point back to StartPoint.
	/// </summary>
	private IEnumerable<BezierGeometry> GetBezierSegments(PathFigure figure)
	{
		Point lastPoint = figure.StartPoint;
		foreach (StartedSegment entry in PathFigureExtensions.GetSegmentEntries(figure))
		{
			foreach (BezierGeometry bezier in PathSegmentHelper.ToBezierSegments(entry.GetSegment(), entry.GetStartPoint()))
			{
				yield return bezier;
				lastPoint = bezier.GetControlPoints().Last();
			}
		}
		if (figure.IsClosed)
		{
			yield return BezierGeometry.Create(lastPoint, figure.StartPoint);
		}
	}

	/// <summary>
	/// Geometry that cannot be turned into a PathGeometry is stored unchanged, and false is
	/// returned.
	/// </summary>
	protected override bool ApplyGeometry(Geometry geometry)
	{
		bool result = false;
		PathGeometry pathGeometry = GeometryExtensions2.ToPathGeometry(geometry);
		if (pathGeometry != null)
		{
			return result | ApplyPathGeometry(pathGeometry);
		}
		m_geometry = geometry;
		return result;
	}

	private bool ApplyPathGeometry(PathGeometry path)
	{
		bool changed = false;
		// Reuses m_geometry when it is already a PathGeometry, and resizes its figure list to
		// match the input, so output figure i always mirrors input figure i.
		changed |= PointMath.Ensure<PathGeometry>(out PathGeometry value, ref m_geometry, () => new PathGeometry());
		changed |= CollectionExtensions.TruncateTo<PathFigure>(value.Figures, path.Figures.Count, () => new PathFigure());
		// A new JitterRandom is built from seed on every call rather than kept between calls.
		JitterRandom random = new JitterRandom(seed);
		for (int i = 0; i < path.Figures.Count; i++)
		{
			PathFigure current = path.Figures[i];
			bool isClosed = current.IsClosed;
			bool isFilled = current.IsFilled;
			// A figure with no segments keeps only its start point, and its output segments are
			// cleared.
			if (current.Segments.Count == 0)
			{
				changed |= CollectionExtensions.SetIfChanged(value.Figures[i], PathFigure.StartPointProperty, current.StartPoint);
				changed |= CollectionExtensions.TruncateTo<PathSegment>(value.Figures[i].Segments, 0, null);
				continue;
			}
			List<Point> list = new List<Point>(current.Segments.Count * 3);
			foreach (BezierGeometry segment in GetBezierSegments(current))
			{
				List<Point> list2 = new List<Point>
				{
					segment.GetControlPoints()[0]
				};
				segment.Flatten(list2, 0.0, null);
				SplineCurve flattener = new SplineCurve(list2);
				// Segments of length 4 or less are copied without jitter. Longer ones are sampled
				// about every 8 units, with at least 2 samples. For example, length 30 gives
				// ceil(3.75) = 4 samples, step 7.5 and jitter radius 0.9375. Length 5 gives 2
				// samples, step 2.5.
				if (list2.Count > 1 && flattener.GetTotalLength() > 4.0)
				{
					double num = flattener.GetTotalLength() / 8.0;
					int sampleCount = (int)Math.Max(2.0, Math.Ceiling(num));
					double step = flattener.GetTotalLength() / sampleCount;
					double tolerance = step / 8.0;
					List<Point> samplePoints = new List<Point>(sampleCount);
					List<Vector> sampleNormals = new List<Vector>(sampleCount);
					int sampleIndex = 0;
					// Returning NaN stops the walk, either at the curve end or once sampleCount
					// samples exist. Non-sample parts pass their offset back. Each sample records
					// a point and its tangent, then asks for the next one step further on.
					SegmentMath.ProcessSegments(flattener, 0.0, 0.0, part =>
					{
						if (part.GetCurve() == Curve.End)
						{
							return double.NaN;
						}
						if (part.GetCurve() != Curve.Sample)
						{
							return part.GetOffset();
						}
						if (sampleIndex++ == sampleCount)
						{
							return double.NaN;
						}
						samplePoints.Add(part.InterpolatePoint(flattener.GetPoints()));
						sampleNormals.Add(part.GetTransform(flattener, 0.0));
						return step;
					});
					ApplyJitter(random, tolerance, samplePoints, sampleNormals);
					list.AddRange(samplePoints);
				}
				else
				{
					list.AddRange(list2);
					// The copied segment's end point is dropped. An open figure gets its final
					// point appended after the loop, and a closed figure ends with the closing
					// segment.
					CollectionExtensions.RemoveLast(list);
				}
			}
			if (!isClosed)
			{
				list.Add(PathSegmentHelper.GetLastPoint(current.Segments.Last()));
			}
			changed |= PathFigureExtensions.SetPolyFigure(value.Figures[i], list, isClosed, isFilled);
		}
		if (changed)
		{
			// On change, the geometry is passed through PassThroughGeometry before being stored.
			m_geometry = GeometryExtensions2.PassThroughGeometry(m_geometry);
		}
		return changed;
	}
}
