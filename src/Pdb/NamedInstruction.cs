/// <summary>
/// Tree node that keeps the range it was built from and passes that range's length to the base.
/// </summary>
public sealed class NamedInstruction : NodeTreeView
{
	private readonly ItemRange instruction;

	internal NamedInstruction(ElementCache cache, PrimitiveType type, ItemRange range, ElementFlags flags) : base(cache, type, range, flags, range.GetLength())
	{
		instruction = range;
	}

	public ItemRange GetInstruction()
	{
		return instruction;
	}

	/// <summary>
	/// Three content kinds get a string built from resource text, Name and GetAddress(). They share
	/// the middle and closing text and differ only in the leading text; all other kinds use the
	/// base ToString().
	/// </summary>
	public override string ToString()
	{
		if (GetInstruction().GetContent() == (RecordKind2)5380)
		{
			return $"{ResourceStringTable.GetString(104906853)}{Name}{ResourceStringTable.GetString(104993016)}{GetAddress()}{ResourceStringTable.GetString(105045980)}";
		}
		if (GetInstruction().GetContent() == (RecordKind2)5381)
		{
			return $"{ResourceStringTable.GetString(104906870)}{Name}{ResourceStringTable.GetString(104993016)}{GetAddress()}{ResourceStringTable.GetString(105045980)}";
		}
		if (GetInstruction().GetContent() == (RecordKind2)5401)
		{
			return $"{ResourceStringTable.GetString(104907648)}{Name}{ResourceStringTable.GetString(104993016)}{GetAddress()}{ResourceStringTable.GetString(105045980)}";
		}
		return base.ToString();
	}
}
