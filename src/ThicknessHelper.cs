/*
 * Arithmetic on WPF Thickness values.
 */
using System.Windows;

internal static class ThicknessHelper
{
    /// <summary>Side by side sum: (1,2,3,4) + (10,10,10,10) gives (11,12,13,14).</summary>
    public static Thickness Add(Thickness first, Thickness second)
    {
        return new Thickness(first.Left + second.Left, first.Top + second.Top, first.Right + second.Right, first.Bottom + second.Bottom);
    }
}
