/*
 * Converts a value to whether it equals the parameter; converting back returns the parameter for
 * true and leaves the source unchanged otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace App
{
    public sealed class EqualityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null && value.Equals(parameter);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (bool) value ? parameter : System.Windows.Data.Binding.DoNothing;
    }
}
