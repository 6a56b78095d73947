/*
 * Maps a bool to Visibility inversely: true gives Collapsed, while false or null gives Visible.
 * The conversion is one-way, so converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App;

public sealed class VisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null && (bool)value ? Visibility.Collapsed : Visibility.Visible;
    }
        
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
