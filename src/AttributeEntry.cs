/*
 * A custom attribute data range (version 29): the owning token and where its attribute data starts
 * in the attribute data blob; the next range's start ends it.
 */
public sealed class AttributeEntry
{
	public uint Token;
	public uint StartOffset;
}
