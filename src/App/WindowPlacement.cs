/*
 * Where a window that pops up from an element goes: just below the anchor element, with the
 * window's border moved outside so its content lines up with the anchor, kept inside the work
 * area (it opens above the anchor when there is no room below).
 */
using System.Windows;
using System.Windows.Media;

namespace App;

internal static class WindowPlacement
{
    public static Point GetFixedLocation(FrameworkElement anchor, FrameworkElement content, Thickness border)
    {
        if (anchor == null || PresentationSource.FromVisual(anchor) is not { CompositionTarget: { } target })
            return new Point(SystemParameters.WorkArea.Left, SystemParameters.WorkArea.Top);

        Matrix fromDevice = target.TransformFromDevice;
        Point topLeft = fromDevice.Transform(anchor.PointToScreen(new Point(0, 0)));
        Point below = fromDevice.Transform(anchor.PointToScreen(new Point(0, anchor.ActualHeight)));
        double width = (content?.ActualWidth ?? 0) + border.Left + border.Right;
        double height = (content?.ActualHeight ?? 0) + border.Top + border.Bottom;
        Rect area = SystemParameters.WorkArea;

        double x = below.X - border.Left;
        double y = below.Y - border.Top;

        if (x + width > area.Right)
            x = area.Right - width;
        if (x < area.Left)
            x = area.Left;
        if (y + height > area.Bottom)
            y = topLeft.Y - height + border.Bottom;
        if (y < area.Top)
            y = area.Top;

        return new Point(x, y);
    }
}
