/*
 * Lays out each child at its desired size, centred along the Orientation axis. On the other axis,
 * the child is placed by the Canvas attached offsets.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Controls;

public sealed class ItemsContainer : Canvas
{
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ItemsContainer), new PropertyMetadata(Orientation.Horizontal));

    public Orientation Orientation
    {
        get { return (Orientation)GetValue(OrientationProperty); }
        set { SetValue(OrientationProperty, value); }
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        UIElement? el = null;

        foreach (UIElement element in InternalChildren)
        {
            el = element;
            if (el == null) continue;

            var x = 0d;
            var y = 0d;

            // Horizontal centres each child across the width, so a width of 200 and a child width
            // of 50 give x = 75. A child wider than the panel gets a negative x and overflows both
            // sides equally.
            if (Orientation == Orientation.Horizontal)
            {
                x = (finalSize.Width - el.DesiredSize.Width) / 2;

                // Top takes precedence over Bottom, and with neither set the child sits at 0.
                var top = GetTop(el);
                if (!double.IsNaN(top))
                {
                    y = top;
                }
                else
                {
                    var bottom = GetBottom(el);
                    if (!double.IsNaN(bottom))
                    {
                        // Bottom counts up from the lower edge: height 100, child height 20 and
                        // Bottom 10 give y = 70.
                        y = finalSize.Height - el.DesiredSize.Height - bottom;
                    }
                }
            }
            else
            {
                y = (finalSize.Height - el.DesiredSize.Height) / 2;

                var left = GetLeft(el);
                if (!double.IsNaN(left))
                {
                    x = left;
                }
                else
                {
                    var right = GetRight(el);
                    if (!double.IsNaN(right))
                    {
                        x = finalSize.Width - el.DesiredSize.Width - right;
                    }
                }
            }

            el.Arrange(new Rect(new Point(x, y), el.DesiredSize));
        }

        return finalSize;
    }
}
