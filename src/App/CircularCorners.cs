/*
 * Defines an attached bool property; when it becomes true on a Rectangle, its RadiusX and RadiusY
 * are bound through CircularRadiusConverter to the rectangle's own ActualWidth and ActualHeight,
 * so both radii are worked out again after each layout pass. When it becomes false, those bindings
 * are removed.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Shapes;

using App;

namespace App
{
    public sealed class CircularCorners
    {
        /// <summary>
        /// The default value comes from DefaultValues.BoxedFalse, and the callback fires only when the
        /// value actually changes.
        /// </summary>
        public static readonly DependencyProperty CircularProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105075283), typeof(bool), typeof(CircularCorners), new PropertyMetadata(DefaultValues.BoxedFalse, new PropertyChangedCallback(OnCircularChanged)));

        private static void OnCircularChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any element other than a Rectangle is ignored without an error.
            Rectangle rectangle = d as Rectangle;
            if (rectangle == null)
                return;

            if ((bool)e.NewValue)
            {
                // The same MultiBinding feeds both radii, so RadiusX and RadiusY always hold the
                // same converted value.
                MultiBinding binding = new MultiBinding
                {
                    Converter = new CircularRadiusConverter()
                };
                binding.Bindings.Add(new Binding(FrameworkElement.ActualWidthProperty.Name) { Source = rectangle });
                binding.Bindings.Add(new Binding(FrameworkElement.ActualHeightProperty.Name) { Source = rectangle });
                rectangle.SetBinding(Rectangle.RadiusXProperty, binding);
                rectangle.SetBinding(Rectangle.RadiusYProperty, binding);
            }
            else
            {
                BindingOperations.ClearBinding(rectangle, Rectangle.ActualWidthProperty);
                BindingOperations.ClearBinding(rectangle, Rectangle.ActualHeightProperty);
                // Clearing the radius bindings leaves both radii at whatever value applies without
                // a local value, such as a style setter or the default.
                BindingOperations.ClearBinding(rectangle, Rectangle.RadiusXProperty);
                BindingOperations.ClearBinding(rectangle, Rectangle.RadiusYProperty);
            }
        }

        public static void SetCircular(DependencyObject element, bool value)
        {
            element.SetValue(CircularProperty, DefaultValues.Box(value));
        }

        public static bool GetCircular(DependencyObject element)
        {
            return (bool)element.GetValue(CircularProperty);
        }
    }
}
