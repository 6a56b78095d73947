using System.Windows;
using System.Windows.Media;

/// <summary>
/// A path segment together with the point it starts from, which the segment itself does not
/// hold: the figure's StartPoint for the first segment, the previous segment's last point after.
/// </summary>
internal sealed class StartedSegment
{
	private readonly Point startPoint;

	private readonly PathSegment segment;

	public StartedSegment(Point startPoint, PathSegment segment)
	{
		this.startPoint = startPoint;
		this.segment = segment;
	}

	public Point GetStartPoint()
	{
		return startPoint;
	}

	public PathSegment GetSegment()
	{
		return segment;
	}
}
