/*
 * Small text helpers for type names: Format repeats a suffix such as an array marker once per
 * level, and Join lists items separated by commas.
 */
using System.Collections;
using System.Linq;
using System.Text;

public static class Formatter
{
	/// <summary>
	/// Repeats text count times, so an array marker with rank 2 gives the marker twice.
	/// </summary>
	public static string Format(string text, byte count)
	{
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < count; i++)
		{
			builder.Append(text);
		}
		return builder.ToString();
	}

	public static string Join(IEnumerable items)
	{
		return string.Join(", ", items.Cast<object>());
	}
}
