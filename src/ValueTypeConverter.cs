/*
 * Lets string values convert to BitsParser through BitsParser.Parse, while other source types go to
 * the base TypeConverter, which throws NotSupportedException for them.
 */
using System;
using System.ComponentModel;
using System.Globalization;

public sealed class ValueTypeConverter : TypeConverter
{
	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		if (sourceType == typeof(string))
		{
			return true;
		}
		return base.CanConvertFrom(context, sourceType);
	}

	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		if (!(value is string text))
		{
			return base.ConvertFrom(context, culture, value);
		}
		try
		{
			BitsParser result = BitsParser.Parse(text);
			return result;
		}
		catch (FormatException innerException)
		{
			// The parse failure is kept as the inner exception, and the new message wraps the
			// offending value in two resource strings.
			throw new FormatException($"{ResourceStringTable.GetString(105091677)}{value}{ResourceStringTable.GetString(105091660)}", innerException);
		}
	}
}
