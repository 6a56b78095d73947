/*
 * A field default value row: the field, the type of the stored value and where the value's bytes
 * start in the default value blob (Length holds that data index). Value decodes the bytes.
 */
public sealed class ValueSlot
{
	public int FieldIndex;
	public int TypeCode;
	public int Length;

	public object Value => SymbolLoader.Layout?.ReadDefaultValue(TypeCode, Length);
}
