/*
 * A metadata usage pair: the usage slot (Key) and the encoded source, whose top three bits give
 * the usage kind and whose low 29 bits give the index.
 */
public sealed class LinkEntry
{
	public uint Key;
	public uint Value;
}
