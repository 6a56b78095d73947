/*
 * Parses the numbers a user types into the scanner and value editors. Integers are decimal with an
 * optional sign, or hexadecimal after "0x" (also "-0x"); each integer parser takes the range the
 * value must lie in and reports text outside it like text that is no number. Floating values are
 * read in the current culture and, failing that, in the invariant one. The out-error forms return
 * the message (null when the text is good) and the type's default value on failure; the forms
 * without it throw FormatException with that message.
 */
using System;
using System.Globalization;

internal static class NumberParser
{
	public static byte ParseByte(string text, byte min, byte max, out string error)
	{
		return (byte)ParseInteger(text, min, max, out error);
	}

	public static sbyte ParseSByte(string text, sbyte min, sbyte max, out string error)
	{
		return (sbyte)ParseInteger(text, min, max, out error);
	}

	public static short ParseInt16(string text, short min, short max, out string error)
	{
		return (short)ParseInteger(text, min, max, out error);
	}

	public static ushort ParseUInt16(string text, ushort min, ushort max, out string error)
	{
		return (ushort)ParseInteger(text, min, max, out error);
	}

	public static int ParseInt32(string text, int min, int max, out string error)
	{
		return (int)ParseInteger(text, min, max, out error);
	}

	public static uint ParseUInt32(string text, uint min, uint max, out string error)
	{
		return (uint)ParseInteger(text, min, max, out error);
	}

	public static long ParseInt64(string text, long min, long max, out string error)
	{
		return (long)ParseInteger(text, min, max, out error);
	}

	public static ulong ParseUInt64(string text, ulong min, ulong max, out string error)
	{
		return (ulong)ParseInteger(text, min, max, out error);
	}

	public static float ParseFloat(string text)
	{
		float value = ParseFloat(text, out string error);
		if (error != null)
		{
			throw new FormatException(error);
		}
		return value;
	}

	public static float ParseFloat(string text, out string error)
	{
		error = null;
		string trimmed = text?.Trim();
		if (float.TryParse(trimmed, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out float value)
			|| float.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		error = StringResources.GetText103();
		return 0f;
	}

	/// <summary>The same parse as ParseFloat, under the name of the value kind's .NET type.</summary>
	public static float ParseSingle(string text, out string error)
	{
		return ParseFloat(text, out error);
	}

	public static double ParseDouble(string text)
	{
		double value = ParseDouble(text, out string error);
		if (error != null)
		{
			throw new FormatException(error);
		}
		return value;
	}

	public static double ParseDouble(string text, out string error)
	{
		error = null;
		string trimmed = text?.Trim();
		if (double.TryParse(trimmed, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double value)
			|| double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		error = StringResources.GetText103();
		return 0d;
	}

	/// <summary>Any number: an integer as above or a floating value.</summary>
	public static double Parse(string text, out string error)
	{
		if (TryParseInteger(text, out Int128 integer))
		{
			error = null;
			return (double)integer;
		}
		return ParseDouble(text, out error);
	}

	/// <summary>Hex byte text such as "50 06 EC 52"; null and a message when it is not.</summary>
	public static byte[] ParseBytes(string text, out string error)
	{
		error = null;
		try
		{
			byte[] bytes = BytePatternUtilities.ParseHexBytes(text);
			if (bytes != null)
			{
				return bytes;
			}
		}
		catch (Exception)
		{
		}
		error = StringResources.GetText103();
		return null;
	}

	/// <summary>The text form the parsers read back: decimal, and for signed false the value's unsigned reading.</summary>
	public static string Format(long value, bool signed)
	{
		if (signed)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
		return ((ulong)value).ToString(CultureInfo.InvariantCulture);
	}

	private static Int128 ParseInteger(string text, Int128 min, Int128 max, out string error)
	{
		if (TryParseInteger(text, out Int128 value) && value >= min && value <= max)
		{
			error = null;
			return value;
		}
		error = StringResources.GetText103();
		return 0;
	}

	private static bool TryParseInteger(string text, out Int128 value)
	{
		value = 0;
		if (text == null)
		{
			return false;
		}
		string trimmed = text.Trim();
		bool negative = false;
		if (trimmed.StartsWith("-", StringComparison.Ordinal))
		{
			negative = true;
			trimmed = trimmed.Substring(1);
		}
		else if (trimmed.StartsWith("+", StringComparison.Ordinal))
		{
			trimmed = trimmed.Substring(1);
		}
		bool parsed;
		if (trimmed.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
		{
			string digits = trimmed.Substring(2);
			// At most 16 hex digits, so the value never reaches the Int128 sign bit.
			parsed = digits.Length > 0 && digits.Length <= 16 && Int128.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
		}
		else
		{
			parsed = trimmed.Length > 0 && trimmed.Length <= 30 && Int128.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}
		if (!parsed)
		{
			value = 0;
			return false;
		}
		if (negative)
		{
			value = -value;
		}
		return true;
	}
}
