using System;

internal static partial class PatternScanner
{
	/// <summary>
	/// True when data starts with the pattern: every non-null pattern byte equals the data byte at
	/// its index, and null entries match anything. Data shorter than the pattern never matches.
	/// </summary>
	private static bool MatchesWildcard(ReadOnlySpan<byte> data, ReadOnlySpan<byte?> pattern)
	{
		if (data.Length < pattern.Length)
			return false;
		for (int i = 0; i < pattern.Length; i++)
		{
			if (pattern[i].HasValue && data[i] != pattern[i].Value)
				return false;
		}
		return true;
	}
}
