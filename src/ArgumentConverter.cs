/*
 * Turns one raw argument of a script command into the typed value its parameter asks for. Names
 * must be identifiers, integers are hexadecimal as everywhere in a script unless written with a
 * leading '#' for decimal, and text is taken as written. Surrounding blanks never count.
 */
using System;
using System.Globalization;

internal static class ArgumentConverter
{
	public enum ParameterKind
	{
		Name,
		Integer,
		Text,
	}

	/// <summary>
	/// One parameter of a command overload: what it is called and which kind of value it takes.
	/// </summary>
	public sealed class ParameterSpec
	{
		public ParameterSpec(string name, ParameterKind kind)
		{
			Name = name;
			Kind = kind;
		}

		public string Name { get; }

		public ParameterKind Kind { get; }
	}

	/// <summary>
	/// Item1 tells whether the argument fits the parameter and Item2 holds the converted value; on
	/// failure error says why and Item2 is null.
	/// </summary>
	public static Tuple<bool, object> Convert(string raw, ParameterSpec spec, out string error)
	{
		error = null;
		string text = raw == null ? string.Empty : raw.Trim();
		switch (spec.Kind)
		{
			case ParameterKind.Name:
				if (!IsIdentifier(text))
				{
					error = "'" + text + "' is not a valid name for " + spec.Name;
					return Tuple.Create<bool, object>(false, null);
				}
				return Tuple.Create<bool, object>(true, text);
			case ParameterKind.Integer:
				bool parsed;
				long value;
				if (text.StartsWith("#", StringComparison.Ordinal))
				{
					parsed = long.TryParse(text.Substring(1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
				}
				else
				{
					if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
					{
						text = text.Substring(2);
					}
					parsed = long.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
				}
				if (!parsed)
				{
					error = "'" + raw + "' is not a number for " + spec.Name;
					return Tuple.Create<bool, object>(false, null);
				}
				return Tuple.Create<bool, object>(true, value);
			default:
				return Tuple.Create<bool, object>(true, text);
		}
	}

	private static bool IsIdentifier(string text)
	{
		if (text.Length == 0 || char.IsDigit(text[0]))
		{
			return false;
		}
		for (int i = 0; i < text.Length; i++)
		{
			if (!char.IsLetterOrDigit(text[i]) && text[i] != '_')
			{
				return false;
			}
		}
		return true;
	}
}
