using System;
using System.Text;

static partial class BytePatternUtilities
{
	/// <summary>
	/// The bytes as two-digit hex items, in the form FormatMaskedBytes writes: the table separator
	/// before every item but the first. With compact true the items are written without separators.
	/// </summary>
	public static string FormatBytes(ReadOnlySpan<byte> bytes, bool compact)
	{
		var builder = new StringBuilder(bytes.Length * 3);
		for (var index = 0; index < bytes.Length; index++)
		{
			if (index > 0 && !compact)
				builder.Append(ResourceStringTable.GetString(105041300));
			builder.Append(bytes[index].ToString(ResourceStringTable.GetString(105011173)));
		}
		return builder.ToString();
	}
}
