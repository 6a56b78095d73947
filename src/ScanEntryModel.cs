/// <summary>
/// Wraps a PacketHeader as a result entry. The base class gets the given flags plus Hidden, Locked
/// and Deleted as the header reports them, the header's handle, a size (the header's level if it is
/// nonzero, otherwise 8 for QWord and 4 for other kinds), and whether the state is Active or
/// Inactive. GetSource returns the wrapped header.
/// </summary>
public sealed class ScanEntryModel : EntryModelBase
{
	private readonly PacketHeader header;

	internal ScanEntryModel(ElementCache cache, PrimitiveType type, PacketHeader header, ElementFlags flags)
		: base(cache, type, BuildFlags(flags, header), header.GetHandle(), GetSize(header), header.GetState() == State.Active, header.GetState() == State.Inactive)
	{
		this.header = header;
	}

	public PacketHeader GetSource()
	{
		return header;
	}

	private static ElementFlags BuildFlags(ElementFlags flags, PacketHeader header)
	{
		if (header.IsHidden())
		{
			flags |= ElementFlags.Hidden;
		}
		if (header.IsLocked())
		{
			flags |= ElementFlags.Locked;
		}
		if (header.IsDeleted())
		{
			flags |= ElementFlags.Deleted;
		}
		return flags;
	}

	private static ulong GetSize(PacketHeader header)
	{
		if (header.GetLevel() != 0)
		{
			return header.GetLevel();
		}

		return header.GetKind() == Opcode.QWord ? 8UL : 4UL;
	}
}
