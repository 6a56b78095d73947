/*
 * Brings a number typed in a script into the plain hexadecimal text that
 * ProcessAnalyzer.ParseHexAddress reads: "#" marks a decimal number and is rewritten as hex, and a
 * "0x"/"$" prefix or an "h" suffix is dropped.
 */
using System;
using System.Globalization;

internal static class CacheHolder
{
	public static string NormalizeNumber(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
		{
			return string.Empty;
		}
		string number = text.Trim();
		if (number.StartsWith("#", StringComparison.Ordinal))
		{
			return long.TryParse(number.Substring(1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long value) ? value.ToString("X", CultureInfo.InvariantCulture) : string.Empty;
		}
		if (number.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
		{
			number = number.Substring(2);
		}
		else if (number.StartsWith("$", StringComparison.Ordinal))
		{
			number = number.Substring(1);
		}
		if (number.EndsWith("h", StringComparison.OrdinalIgnoreCase))
		{
			number = number.Substring(0, number.Length - 1);
		}
		return number;
	}
}
