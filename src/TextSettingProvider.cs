/*
 * Looks up the held section's display name, or lists all available names.
 */
using App;

[ByteTag(1)]
[Bytes(0)]
public sealed class TextSettingProvider : ValueHolder<SmbiosTables.ConfigSection>
{
	public string ReadString()
	{
		string text = GetNameAt(GetValue().Trailer);
		// A missing name becomes empty text, so callers never get null.
		if (text == null)
		{
			text = string.Empty;
		}
		return text;
	}

	public string[] ReadStrings()
	{
		return GetNames();
	}
}
