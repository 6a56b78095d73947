/*
 * The rectangle and list helpers of the path-figure code.
 */
using System;
using System.Collections;
using System.Windows;

internal static partial class PointMath
{
    public static Point GetCenter(Rect rect)
    {
        return new Point(rect.X + rect.Width / 2.0, rect.Y + rect.Height / 2.0);
    }

    /// <summary>
    /// Gives the item at index when it is a T; otherwise puts a new one from factory there.
    /// Returns true when the list was changed.
    /// </summary>
    public static bool Ensure<T>(out T value, IList list, int index, Func<T> factory) where T : class
    {
        if (list[index] is T existing)
        {
            value = existing;
            return false;
        }
        value = factory();
        list[index] = value;
        return true;
    }
}
