/*
 * Declares a panel with three dependency properties for item width, height and margin, so bindings
 * and styles can set them. Each CLR wrapper reads and writes through GetValue and SetValue, and
 * width and height share the default DefaultValues.DoubleDefault.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Controls
{
    public class ItemLayoutPanel : Panel
    {
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register(ResourceStringTable.GetString(1685446587), typeof(double), typeof(ItemLayoutPanel), new PropertyMetadata(DefaultValues.DoubleDefault));

        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register(ResourceStringTable.GetString(1685446603), typeof(double), typeof(ItemLayoutPanel), new PropertyMetadata(DefaultValues.DoubleDefault));

        public static readonly DependencyProperty ItemMarginProperty =
           DependencyProperty.Register(ResourceStringTable.GetString(1685446570), typeof(Thickness), typeof(ItemLayoutPanel), new PropertyMetadata(default(Thickness)));

        public double ItemWidth
        {
            // Returns 0.0 only while the field is null; otherwise GetValue yields the effective
            // value, and the cast holds because the property is registered as double.
            get => ItemWidthProperty != null ? (double)GetValue(ItemWidthProperty) : 0.0;
            set => SetValue(ItemWidthProperty, value);
        }

        public double ItemHeight
        {
            get => ItemHeightProperty != null ? (double)GetValue(ItemHeightProperty) : 0.0;
            set => SetValue(ItemHeightProperty, value);
        }

        public Thickness ItemMargin
        {
            // Falls back to a zero Thickness only when the field is null, matching the registered
            // default.
            get => ItemMarginProperty != null ? (Thickness)GetValue(ItemMarginProperty) : new Thickness(0);
            set => SetValue(ItemMarginProperty, value);
        }
    }
}
