/*
 * Passes a Thickness through with only the sides chosen by the binding parameter kept and all
 * other sides set to zero. Any other input value is returned unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App;

public sealed class ThicknessSideConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Thickness thickness)
        {
            var p = parameter as string;
            if (p != null)
            {
                var p2 = p.Split(',');
                // The parameter must have exactly four comma-separated entries, in Left, Top,
                // Right, Bottom order. Any other count, or a parameter that is not a string,
                // returns the original value.
                if (p2.Length == 4)
                {
                    // An entry keeps its side only if it equals the resource string exactly. For
                    // example, if only the first entry matches, (5,6,7,8) becomes (5,0,0,0).
                    return new Thickness(
                        p2[0].Equals(ResourceStringTable.GetString(105030255)) ? thickness.Left : 0,
                        p2[1].Equals(ResourceStringTable.GetString(105030255)) ? thickness.Top : 0,
                        p2[2].Equals(ResourceStringTable.GetString(105030255)) ? thickness.Right : 0,
                        p2[3].Equals(ResourceStringTable.GetString(105030255)) ? thickness.Bottom : 0);
                }
            }
        }

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The conversion is one-way.
        throw new NotSupportedException();
    }
}
