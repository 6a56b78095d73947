/*
 * Walks, transforms, flattens and rebuilds WPF PathFigure objects in place. GetSegmentEntries
 * pairs each segment with the point it starts from, and FlattenFigure relies on that pairing when
 * it hands each segment to PathSegmentHelper.Flatten. SetEllipseSegments and SetPolyFigure rewrite a
 * figure through SetIfChanged and TruncateTo, OR-ing every step's flag so the result is true if
 * any property or segment changed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
internal static class PathFigureExtensions
{
	/// <summary>
	/// Lazily yields nothing for a null or empty figure. Otherwise the first segment starts at
	/// StartPoint, and each later one starts at the point PathSegmentHelper.GetLastPoint returned for the
	/// previous segment.
	/// </summary>
	public static IEnumerable<StartedSegment> GetSegmentEntries(this PathFigure figure)
	{
		if (figure != null && figure.Segments.Count > 0)
		{
			Point startPoint = figure.StartPoint;
			foreach (PathSegment segment in figure.Segments)
			{
				Point lastPoint = PathSegmentHelper.GetLastPoint(segment);
				yield return new StartedSegment(startPoint, segment);
				startPoint = lastPoint;
			}
		}
	}

	internal static void TransformFigure(this PathFigure figure, GeneralTransform transform)
	{
		figure.StartPoint = transform.Transform(figure.StartPoint);
		for (int i = 0; i < figure.Segments.Count; i++)
		{
			// Every segment is given the figure's StartPoint after that point has already been
			// transformed.
			PathSegment pathSegment = PathSegmentHelper.Transform(figure.Segments[i], figure.StartPoint, transform);
			// Only a segment that Transform returned as a different object is written back, so unchanged
			// entries are left untouched in the collection.
			if (!object.Equals(figure.Segments[i], pathSegment))
			{
				figure.Segments[i] = pathSegment;
			}
		}
	}

	internal static void FlattenFigure(PathFigure from, IList<Point> to, double tolerance, bool mustSkipFirstPoints)
	{
		if (from == null)
		{
			throw new System.ArgumentNullException("from");
		}
		if (to == null)
		{
			throw new System.ArgumentNullException("to");
		}
		if (tolerance < 0.0)
		{
			throw new System.ArgumentOutOfRangeException("tolerance");
		}
		// When skipping is requested, points first collect in a scratch list so that repeats can
		// be filtered out before they reach the caller's list.
		IList<Point> list = ((!mustSkipFirstPoints) ? to : new System.Collections.Generic.List<Point>());
		list.Add(from.StartPoint);
		foreach (StartedSegment item in from.GetSegmentEntries())
		{
			PathSegmentHelper.Flatten(item.GetSegment(), list, item.GetStartPoint(), tolerance);
		}
		// A closed figure gets its start point again, so the flattened outline ends where it
		// began.
		if (from.IsClosed)
		{
			list.Add(from.StartPoint);
		}
		// The first point is always copied. Each later point is added only when PointMath.Distance of
		// it and the last point already in the list is not near zero.
		if (mustSkipFirstPoints && list.Count > 0)
		{
			to.Add(list[0]);
			for (int i = 1; i < list.Count; i++)
			{
				if (!DoubleMath.IsNearZero(PointMath.Distance(System.Linq.Enumerable.Last(to), list[i])))
				{
					to.Add(list[i]);
				}
			}
		}
	}

	internal static bool SetEllipseSegments(PathFigure pathFigure, Rect rect, SweepDirection sweepDirection, bool isFilled)
	{
		Point start = rect.TopLeft;
		Point end = rect.BottomRight;
		Size size = new Size(rect.Width / 2.0, rect.Height / 2.0);
		Point rotationAngle = PointMath.GetCenter(rect);
		// On a wide rectangle the two arc endpoints lie on the left and right edges at the Y of
		// the centre. Otherwise they lie on the top and bottom edges at its X.
		if (size.Width > size.Height)
		{
			start.X = rect.Left;
			end.X = rect.Right;
			start.Y = (end.Y = rotationAngle.Y);
		}
		else
		{
			start.Y = rect.Top;
			end.Y = rect.Bottom;
			start.X = (end.X = rotationAngle.X);
		}
		bool result = false;
		result |= CollectionExtensions.SetIfChanged(pathFigure, PathFigure.IsClosedProperty, true);
		result |= CollectionExtensions.SetIfChanged(pathFigure, PathFigure.IsFilledProperty, isFilled);
		result |= CollectionExtensions.SetIfChanged(pathFigure, PathFigure.StartPointProperty, start);
		// Forces exactly two segments. The first arc runs from start to end and the second runs
		// back to start, both with the same radii, small-arc flag and sweep.
		result |= CollectionExtensions.TruncateTo<PathSegment>(pathFigure.Segments, 2, () => new ArcSegment());
		result |= PointMath.Ensure<ArcSegment>(out var newInstanceValue, pathFigure.Segments, 0, () => new ArcSegment());
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.PointProperty, end);
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.SizeProperty, size);
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.IsLargeArcProperty, false);
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.SweepDirectionProperty, sweepDirection);
		result |= PointMath.Ensure<ArcSegment>(out newInstanceValue, pathFigure.Segments, 1, () => new ArcSegment());
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.PointProperty, start);
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.SizeProperty, size);
		result |= CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.IsLargeArcProperty, false);
		return result | CollectionExtensions.SetIfChanged(newInstanceValue, ArcSegment.SweepDirectionProperty, sweepDirection);
	}

	internal static bool SetPolyFigure(PathFigure pathFigure, IList<Point> segments, bool isClosed, bool isFilled)
	{
		if (pathFigure == null)
		{
			throw new System.ArgumentNullException("pathFigure");
		}
		bool result = false;
		// A null or empty list clears the local start point and removes every segment, but the
		// closed and filled flags are still applied below.
		if (segments == null || segments.Count == 0)
		{
			result |= CollectionExtensions.ClearLocalValue(pathFigure, PathFigure.StartPointProperty);
			result |= CollectionExtensions.TruncateTo<PathSegment>(pathFigure.Segments, 0, null);
		}
		else
		{
			result |= CollectionExtensions.SetIfChanged(pathFigure, PathFigure.StartPointProperty, segments[0]);
			// Keeps exactly one segment, which SetPolyline fills from the remaining Count - 1 points
			// beginning at index 1.
			result |= CollectionExtensions.TruncateTo<PathSegment>(pathFigure.Segments, 1, () => new PolyLineSegment());
			result |= PathSegmentHelper.SetPolyline(pathFigure.Segments, 0, segments, 1, segments.Count - 1);
		}
		result |= CollectionExtensions.SetIfChanged(pathFigure, PathFigure.IsClosedProperty, isClosed);
		return result | CollectionExtensions.SetIfChanged(pathFigure, PathFigure.IsFilledProperty, isFilled);
	}
}
