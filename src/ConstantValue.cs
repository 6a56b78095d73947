/*
 * A parameter default value row: the parameter (Rva holds its index in the parameter table), the
 * type of the stored value and where its bytes start in the default value blob.
 */
public sealed class ConstantValue
{
	public int Rva;
	public int TypeIndex;
	public int DataIndex;

	public object Value => SymbolLoader.Layout?.ReadDefaultValue(TypeIndex, DataIndex);
}
