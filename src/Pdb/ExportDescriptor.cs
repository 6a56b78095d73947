using System.Collections.Generic;

/// <summary>
/// Record built only by Create; all setters are private, so once Create returns its fields can only
/// be read.
/// </summary>
public sealed class ExportDescriptor : SequenceNode
{
	public static readonly OpCode[] SupportedOpCodes = new OpCode[] { (OpCode)4374 };

	private ObjectHandle headerBlock;
	private BlockHandle bodyBlock;
	private ushort firstSize;
	private ushort secondSize;
	private ushort thirdSize;
	private ushort fourthSize;
	private ushort fifthSize;
	private ushort sixthSize;
	private NativeTextValue version;
	private IReadOnlyList<string> names;

	public ObjectHandle GetHeaderBlock()
	{
		return headerBlock;
	}

	private void SetHeaderBlock(ObjectHandle value)
	{
		headerBlock = value;
	}

	public BlockHandle GetBodyBlock()
	{
		return bodyBlock;
	}

	private void SetBodyBlock(BlockHandle value)
	{
		bodyBlock = value;
	}

	public ushort GetFirstSize()
	{
		return firstSize;
	}

	private void SetFirstSize(ushort value)
	{
		firstSize = value;
	}

	public ushort GetSecondSize()
	{
		return secondSize;
	}

	private void SetSecondSize(ushort value)
	{
		secondSize = value;
	}

	public ushort GetThirdSize()
	{
		return thirdSize;
	}

	private void SetThirdSize(ushort value)
	{
		thirdSize = value;
	}

	public ushort GetFourthSize()
	{
		return fourthSize;
	}

	private void SetFourthSize(ushort value)
	{
		fourthSize = value;
	}

	public ushort GetFifthSize()
	{
		return fifthSize;
	}

	private void SetFifthSize(ushort value)
	{
		fifthSize = value;
	}

	public ushort GetSixthSize()
	{
		return sixthSize;
	}

	private void SetSixthSize(ushort value)
	{
		sixthSize = value;
	}

	public NativeTextValue Version
	{
		get { return version; }
		private set { version = value; }
	}

	public IReadOnlyList<string> GetNames()
	{
		return names;
	}

	private void SetNames(IReadOnlyList<string> value)
	{
		names = value;
	}

	/// <summary>
	/// Reads, in order, a 32-bit header handle, a 16-bit body handle, six 16-bit sizes, a version
	/// text and a list of names, so 4 + 2 + 6×2 = 18 bytes come before the first text. Moving any
	/// read shifts every later field.
	/// </summary>
	public static ExportDescriptor Create(IBinaryStream stream, ResourceIndex resourceIndex, int index, OpCode owner)
	{
		ExportDescriptor descriptor = new ExportDescriptor();
		// Layout info, index and owner come from the caller and are set before any stream read, so
		// they never depend on the record bytes.
		descriptor.SetLayoutInfo(resourceIndex);
		descriptor.SetIndex(index);
		descriptor.SetOwner(owner);
		descriptor.SetHeaderBlock((ObjectHandle)stream.ReadUInt32());
		descriptor.SetBodyBlock((BlockHandle)stream.ReadUInt16());
		descriptor.SetFirstSize(stream.ReadUInt16());
		descriptor.SetSecondSize(stream.ReadUInt16());
		descriptor.SetThirdSize(stream.ReadUInt16());
		descriptor.SetFourthSize(stream.ReadUInt16());
		descriptor.SetFifthSize(stream.ReadUInt16());
		descriptor.SetSixthSize(stream.ReadUInt16());
		descriptor.Version = stream.ReadNativeText();

		// The names list ends at the first null or empty text, which is consumed but not stored.
		// If the first name is empty the result is an empty list, never null.
		List<string> nameList = new List<string>();
		string name = stream.ReadNativeText().GetText();
		while (!string.IsNullOrEmpty(name))
		{
			nameList.Add(name);
			name = stream.ReadNativeText().GetText();
		}
		descriptor.SetNames(nameList);
		return descriptor;
	}
}
