/*
 * Shows an element only when the bound DistributionPlatform equals the one named by the converter
 * parameter, or, for an array, when the array contains it. A null value or parameter gives
 * Binding.DoNothing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace App
{
    internal sealed partial class EnumFlagToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return Binding.DoNothing;

            string enumString = (string)parameter;
            // Enum.Parse throws if the parameter is not a DistributionPlatform name.
            DistributionPlatform enumValue = Enum.Parse<DistributionPlatform>(enumString);

            if (value is DistributionPlatform[] enumBooleanArray)
            {
                return enumBooleanArray.Contains(enumValue) ? Visibility.Visible : Visibility.Collapsed;
            }

            // Any value that is not an array is cast directly, so a value of another type throws.
            return (DistributionPlatform)value == enumValue ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
