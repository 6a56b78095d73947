/*
 * A generic parameter row: its owner container, name, constraint range, position and flags. The
 * tag is the row's index in the generic parameter table, set when a container yields it.
 */
public sealed class ArchiveEntry
{
	public int OwnerIndex;
	public int NameIndex;
	public short ConstraintsStart;
	public short ConstraintsCount;
	public ushort Number;
	public ushort Flags;

	[System.NonSerialized]
	private int tag = -1;

	public string Name => SymbolLoader.Layout?.GetName(NameIndex);

	public int GetTag()
	{
		return tag;
	}

	public void SetTag(int value)
	{
		tag = value;
	}

	/// <summary>
	/// The constraint types, taken from the constraint index table of the loaded metadata.
	/// </summary>
	public PackedRecord[] GetConstraints()
	{
		ModuleImage image = SymbolLoader.Layout;
		PackedRecord[] result = new PackedRecord[ConstraintsCount];
		for (int i = 0; i < ConstraintsCount; i++)
		{
			result[i] = SymbolLoader.CurrentBinary.GetRecord(image.tokens[ConstraintsStart + i]);
		}
		return result;
	}
}
