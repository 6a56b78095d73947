/*
 * The rectangle arithmetic of the geometry shapes: growing or shrinking layout bounds, the margin
 * between two rectangles, and the rectangle an arranged size covers.
 */
using System;
using System.Windows;

internal static partial class PointMath
{
    /// <summary>
    /// Moves every side outward by offset (inward when it is negative). A rectangle shrunk past
    /// nothing keeps zero width or height, centred where it was.
    /// </summary>
    public static Rect Inflate(Rect rect, double offset)
    {
        double width = Math.Max(0.0, rect.Width + 2.0 * offset);
        double height = Math.Max(0.0, rect.Height + 2.0 * offset);
        return new Rect(rect.X + (rect.Width - width) / 2.0, rect.Y + (rect.Height - height) / 2.0, width, height);
    }

    /// <summary>
    /// How far each side of inner lies inside outer; a side of inner that sticks out gives a
    /// negative value.
    /// </summary>
    public static Thickness ComputeMargin(Rect outer, Rect inner)
    {
        return new Thickness(inner.Left - outer.Left, inner.Top - outer.Top, outer.Right - inner.Right, outer.Bottom - inner.Bottom);
    }

    public static Rect FromSize(Size size)
    {
        return new Rect(0.0, 0.0, size.Width, size.Height);
    }
}
