/*
 * An engine release such as 2019.4.15 (year, minor, patch), parsed from its numbers joined by a
 * separator. IsAfter tells whether this release is the given one or a later one.
 */
using System;
using System.Linq;

public sealed class ReleaseVersion
{
	public int Year;

	public int Minor;

	public int Patch;

	/// <summary>
	/// Splits on '.', reads the leading digits of each part, so "2019.4.15f1" gives 2019, 4 and 15;
	/// missing parts, and parts without a number that fits an int, are 0.
	/// </summary>
	public static ReleaseVersion Parse(string text)
	{
		int[] parts = (text ?? string.Empty).Split('.').Select(ParseLeadingDigits).ToArray();
		return new ReleaseVersion
		{
			Year = parts.Length > 0 ? parts[0] : 0,
			Minor = parts.Length > 1 ? parts[1] : 0,
			Patch = parts.Length > 2 ? parts[2] : 0
		};
	}

	private static int ParseLeadingDigits(string part)
	{
		string digits = new string(part.Trim().TakeWhile(char.IsDigit).ToArray());
		return int.TryParse(digits, out int value) ? value : 0;
	}

	/// <summary>
	/// True when this release is year.minor.patch or newer; 2020.2.4 IsAfter(2020, 2, 4) is true.
	/// </summary>
	public bool IsAfter(int year, int minor = 0, int patch = 0)
	{
		if (Year != year)
		{
			return Year > year;
		}
		if (Minor != minor)
		{
			return Minor > minor;
		}
		return Patch >= patch;
	}
}
