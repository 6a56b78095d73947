/*
 * Geometry on System.Drawing points: projects a point onto the line through two points and reports
 * where the projection falls relative to them, using a Euclidean distance and a sign taken from
 * which side of the origin a point lies.
 */
using System;
using System.Drawing;

public static class GeometryHelper
{
    public static float ProjectionRatio(PointF start, PointF end, PointF point)
    {
        PointF projection;
        // Horizontal and vertical lines are handled separately, so the slope below never divides
        // by zero.
        if (start.Y.Equals(end.Y))
        {
            projection = new PointF(point.X, start.Y);
        }
        else if (start.X.Equals(end.X))
        {
            projection = new PointF(start.X, point.Y);
        }
        else
        {
            float slope = (end.Y - start.Y) / (end.X - start.X);
            float normalSlope = -1f / slope;
            float intercept = start.Y - slope * start.X;
            // This is the crossing of the line with its perpendicular through the point.
            float x = (point.Y - normalSlope * point.X - intercept) / (slope - normalSlope);
            float y = slope * x + intercept;
            projection = new PointF(x, y);
        }

        float projected = SignedDistanceFromLine(projection, start, end);
        float total = SignedDistanceFromLine(end, start, end);
        // A ratio of 0 means the start, 1 the end, and a negative value lies behind the start;
        // start (0,0), end (4,0) and point (1,5) give projection (1,0) and 1 / 4 = 0.25; start
        // equal to end makes the total zero.
        return projected / total;
    }

    public static float SignedDistanceFromLine(PointF point, PointF origin, PointF reference)
    {
        float distance = Distance(point, origin);
        // Sign is judged by Y first; only when the point and origin share a Y does X decide.
        if ((point.Y < origin.Y && reference.Y > origin.Y)
            || (point.Y > origin.Y && reference.Y < origin.Y)
            || (point.Y.Equals(origin.Y) && point.X < origin.X && reference.X > origin.X)
            || (point.Y.Equals(origin.Y) && point.X > origin.X && reference.X < origin.X))
        {
            return -distance;
        }

        return distance;
    }

    public static float Distance(PointF first, PointF second)
    {
        return (float)Math.Sqrt((first.Y - second.Y) * (first.Y - second.Y) + (first.X - second.X) * (first.X - second.X));
    }
}
