/*
 * Yields true only when the bound value and the string parameter both parse as integers and are
 * equal, and false in every other case; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace App;

public sealed class IntEqualsConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// The value is parsed from its ToString text, so a boxed 5 with parameter "5" gives true.
		if (value != null && int.TryParse(value.ToString(), out var result))
		{
			string text = parameter as string;
			if (text != null && int.TryParse(text, out var result2))
			{
				return result == result2;
			}
		}
		return false;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
