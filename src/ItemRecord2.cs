/// <summary>
/// A SequenceNode record read from a binary stream. Create sets the layout, index and owning
/// opcode, then reads flags, level, source and name in that order. The setters are private, so
/// these values come only from Create.
/// </summary>
public sealed class ItemRecord2 : SequenceNode
{
	private uint flags;

	private ushort level;

	private EntryFlags source;

	private NativeTextValue name;

	public static readonly OpCode[] DefaultTemplates = new OpCode[1] { (OpCode)4357 };

	public uint GetFlags()
	{
		return flags;
	}

	private void SetFlags(uint value)
	{
		flags = value;
	}

	public ushort GetLevel()
	{
		return level;
	}

	private void SetLevel(ushort value)
	{
		level = value;
	}

	public EntryFlags GetSource()
	{
		return source;
	}

	private void SetSource(EntryFlags value)
	{
		source = value;
	}

	public NativeTextValue Name
	{
		get
		{
			return name;
		}
		private set
		{
			name = value;
		}
	}

	public static ItemRecord2 Create(IBinaryStream reader, ResourceIndex resources, int index, OpCode opCode)
	{
		ItemRecord2 record = new ItemRecord2();
		record.SetLayoutInfo(resources);
		record.SetIndex(index);
		record.SetOwner(opCode);
		// The stream order is fixed, and reading these fields in any other order would misalign
		// every later field.
		record.SetFlags(reader.ReadUInt32());
		record.SetLevel(reader.ReadUInt16());
		record.SetSource((EntryFlags)reader.ReadByte());
		record.Name = reader.ReadNativeText();
		return record;
	}
}
