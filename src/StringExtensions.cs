/*
 * Extension methods that test a string against regular-expression patterns. One takes the pattern
 * directly, most fetch it from ResourceStringTable by a fixed id, and the enum-driven one resolves
 * it through a single FieldValueReader shared by all calls. Regex.IsMatch succeeds on a match
 * anywhere in the input unless the pattern is anchored.
 */
using System;
using System.Text.RegularExpressions;

public static class StringExtensions
{
	private static readonly FieldValueReader fieldReader = new FieldValueReader();

	public static bool MatchesPattern(this string input, string pattern)
	{
		return Regex.IsMatch(input, pattern);
	}

	public static bool MatchesEnumPattern(this string input, TextValidationKind kind)
	{
		// The default kind means no check, so any input passes without a pattern lookup.
		if (kind == default)
		{
			return true;
		}
		// The pattern is the value of the field named by the enum member's name plus a table
		// suffix, converted with ToString.
		string pattern = fieldReader.GetFieldValue(Enum.GetName(typeof(TextValidationKind), kind) + ResourceStringTable.GetString(105057855)).ToString();
		return Regex.IsMatch(input, pattern);
	}

	public static bool MatchesSimpleFormat(this string input)
	{
		return Regex.IsMatch(input, ResourceStringTable.GetString(105057865));
	}

	public static bool MatchesPatternType(this string input, PatternType type)
	{
		bool result;
		switch (type)
		{
		case (PatternType)0:
			result = Regex.IsMatch(input, ResourceStringTable.GetString(105056692));
			break;
		case (PatternType)1:
			result = Regex.IsMatch(input, ResourceStringTable.GetString(105056526));
			break;
		case (PatternType)2:
			result = Regex.IsMatch(input, ResourceStringTable.GetString(105056608));
			break;
		case (PatternType)3:
			result = Regex.IsMatch(input, ResourceStringTable.GetString(105056433));
			break;
		case (PatternType)4:
			result = Regex.IsMatch(input, ResourceStringTable.GetString(105056511));
			break;
		// Undefined PatternType values return false instead of throwing.
		default:
			result = false;
			break;
		}
		return result;
	}

	public static bool MatchesAlternateFormat(this string input)
	{
		return Regex.IsMatch(input, ResourceStringTable.GetString(105056322));
	}

	public static bool MatchesLongFormat(this string input)
	{
		return Regex.IsMatch(input, ResourceStringTable.GetString(105057190));
	}

	public static bool MatchesCompactFormat(this string input)
	{
		return Regex.IsMatch(input, ResourceStringTable.GetString(105057214));
	}
}
