/*
 * A field reference row: the type and the field's index within that type.
 */
public sealed class ResourceLookup2
{
	public int TypeIndex;
	public int FieldIndex;
}
