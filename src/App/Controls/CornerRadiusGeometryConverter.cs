/*
 * Builds a rounded rectangle clip from a width, a height and a CornerRadius supplied by a
 * multi-binding. Any other input yields no value.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace App.Controls
{
    public sealed class CornerRadiusGeometryConverter : System.Windows.Data.IMultiValueConverter {
        /// <summary>
        /// Expects exactly width, height and radius, in that order and with those runtime types.
        /// Any mismatch falls through to UnsetValue, so the binding uses its fallback.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            //get the 3 values passed in
            if (values.Length == 3)
            {
                double width;
                double height;
                CornerRadius cornerRadius;
                if (values[0] is double)
                {
                    width = (double) values[0];

                    if (values[1] is double)
                    {
                        height = (double) values[1];

                        if (values[2] is CornerRadius)
                        {
                            cornerRadius = (CornerRadius) values[2];

                            //if any of the two are zero - 0 or less than 0 - then return an empty clip
                            if (width < double.Epsilon || height < double.Epsilon)
                                return Geometry.Empty;

                            // Every corner is rounded using TopLeft as both its X and Y radius.
                            // For example, TopLeft 4 on a 100 by 40 rect rounds all four corners
                            // by 4.
                            var rectangle = new RectangleGeometry(new Rect(0, 0, width, height), cornerRadius.TopLeft,
                                cornerRadius.TopLeft);
                            // A frozen geometry is immutable and can be shared across threads.
                            rectangle.Freeze();

                            return rectangle;
                        }
                    }
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
