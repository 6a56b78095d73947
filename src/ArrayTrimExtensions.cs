/// <summary>Trims byte patterns before a scan.</summary>
internal static class ArrayTrimExtensions
{
	/// <summary>
	/// Drops the wildcards (null entries) at both ends, since a pattern scan looks for its first
	/// and last bytes: "?? 50 ?? EC ??" becomes "50 ?? EC". Null stays null.
	/// </summary>
	public static byte?[] TrimNullableBytes(byte?[] pattern)
	{
		if (pattern == null)
		{
			return null;
		}
		int start = 0;
		int end = pattern.Length;
		while (start < end && pattern[start] == null)
		{
			start++;
		}
		while (end > start && pattern[end - 1] == null)
		{
			end--;
		}
		return pattern[start..end];
	}
}
