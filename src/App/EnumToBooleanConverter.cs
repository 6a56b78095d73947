/*
 * Turns an enumeration value into a boolean by comparing its text with the parameter's text.
 * Converting back a true value parses the parameter into the target enumeration type.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace App;

[ValueConversion(typeof(Enum), typeof(bool))]
internal sealed class EnumToBooleanConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		string text = value.ToString();
		return text == parameter.ToString();
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// A radio button that is unchecked because another of its group was checked leaves the
		// source to the checked one.
		if (value is not true) return Binding.DoNothing;
		object result = null;
		string text = parameter.ToString();
		try
		{
			result = Enum.Parse(targetType, text);
		}
		catch
		{
			// A parameter that fails to parse yields Binding.DoNothing, so the source keeps its
			// current value.
			result = Binding.DoNothing;
		}
		return result;
	}
}
