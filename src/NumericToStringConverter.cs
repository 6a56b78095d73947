using System;
using System.ComponentModel;
using System.Globalization;

/// <summary>
/// Shows a 64-bit value (a register, an address) in a property grid as uppercase hexadecimal text
/// without prefix, e.g. 140001000 for 0x140001000. Other values and targets are left to the base
/// converter.
/// </summary>
public sealed class NumericToStringConverter : TypeConverter
{
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	{
		return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		if (destinationType == typeof(string) && value is ulong number)
		{
			return number.ToString("X", CultureInfo.InvariantCulture);
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
