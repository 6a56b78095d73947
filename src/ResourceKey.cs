/// <summary>
/// A key into the tables of an OffsetTable2: the index of its entry. The default key is empty and
/// stands for no entry.
/// </summary>
public readonly struct ResourceKey
{
	private readonly int index;

	private readonly bool isSet;

	public ResourceKey(int index)
	{
		this.index = index;
		isSet = true;
	}

	public bool IsEmpty()
	{
		return !isSet;
	}

	/// <summary>The entry's index in a table's Offsets.</summary>
	public int GetHashState()
	{
		return index;
	}
}
