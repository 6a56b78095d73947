/*
 * WPF geometry helpers. ToPathGeometry returns null for null, returns the same instance if it is
 * already a PathGeometry, and otherwise builds a new one with PathGeometry.CreateFromGeometry.
 */
using System.Windows.Media;

internal static class GeometryExtensions2
{
	public static bool IsSegmentStroked(this PathSegment segment)
	{
		return segment.IsStroked;
	}

	public static PathGeometry ToPathGeometry(this Geometry geometry)
	{
		if (geometry == null)
		{
			return null;
		}
		var pathGeometry = geometry as PathGeometry;
		if (pathGeometry != null)
		{
			return pathGeometry;
		}
		return PathGeometry.CreateFromGeometry(geometry);
	}

	internal static Geometry PassThroughGeometry(Geometry geometry)
	{
		return geometry;
	}
}
