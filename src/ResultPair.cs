/// <summary>
/// An immutable pair of a table entry and emit flags, set once when constructed.
/// </summary>
internal readonly struct ResultPair
{
	public readonly TableEntry Primary;
	public readonly EmitFlags Secondary;

	public ResultPair(TableEntry primary, EmitFlags secondary)
	{
		Primary = primary;
		Secondary = secondary;
	}
}
