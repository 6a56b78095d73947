/*
 * A string literal row: its byte length and where its UTF-8 bytes start, relative to the string
 * literal data area.
 */
public sealed class StringEntry
{
	public uint Length;
	public int Offset;
}
