/*
 * Rectangle arithmetic for LED layouts: the union of many rectangles, a moved rectangle, and how
 * much of one rectangle lies inside another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

public static class RectangleExtensions
{
    /// <summary>
    /// The smallest rectangle that holds all the given ones; empty when there are none.
    /// </summary>
    public static RectangleF Union(this IEnumerable<RectangleF> rectangles)
    {
        float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
        bool any = false;
        foreach (var rectangle in rectangles)
        {
            any = true;
            left = Math.Min(left, rectangle.Left);
            top = Math.Min(top, rectangle.Top);
            right = Math.Max(right, rectangle.Right);
            bottom = Math.Max(bottom, rectangle.Bottom);
        }

        return any ? RectangleF.FromLTRB(left, top, right, bottom) : RectangleF.Empty;
    }

    public static RectangleF OffsetBy(this RectangleF rectangle, float x, float y)
    {
        return new RectangleF(rectangle.X + x, rectangle.Y + y, rectangle.Width, rectangle.Height);
    }

    /// <summary>
    /// The share of the rectangle's area that lies inside the reference, 0 to 1; 0 when either is
    /// empty.
    /// </summary>
    public static float OverlapRatio(this RectangleF rectangle, RectangleF reference)
    {
        if (rectangle.IsEmpty || reference.IsEmpty)
        {
            return 0f;
        }

        var overlap = RectangleF.Intersect(rectangle, reference);
        return overlap.Width * overlap.Height / (rectangle.Width * rectangle.Height);
    }
}
