/*
 * Reuse of an effect's output geometry between rebuilds.
 */
using System;
using System.Windows.Media;

internal static partial class PointMath
{
    /// <summary>
    /// Gives geometry as a T when it is one; otherwise puts a new one from factory there. Returns
    /// true when geometry was replaced.
    /// </summary>
    public static bool Ensure<T>(out T value, ref Geometry geometry, Func<T> factory) where T : Geometry
    {
        if (geometry is T existing)
        {
            value = existing;
            return false;
        }
        value = factory();
        geometry = value;
        return true;
    }
}
