/// <summary>
/// Represents a code record read from a binary stream. It holds a 32-bit base address, a 32-bit
/// source kind, a 32-bit length, 16-bit flags and a text value, read in that order. Its setters are
/// private, so only Create fills these fields.
/// </summary>
public sealed class CodeRecord : SequenceNode
{
	public static readonly OpCode[] Defaults = new OpCode[1] { OpCode.CodeRecord };

	private uint baseAddress;

	private EntryKind2 source;

	private uint length;

	private ushort flags;

	public NativeTextValue Metadata;

	public uint GetBaseAddress()
	{
		return baseAddress;
	}

	private void SetBaseAddress(uint value)
	{
		baseAddress = value;
	}

	public EntryKind2 GetSource()
	{
		return source;
	}

	private void SetSource(EntryKind2 value)
	{
		source = value;
	}

	public uint GetLength()
	{
		return length;
	}

	private void SetLength(uint value)
	{
		length = value;
	}

	public ushort GetFlags()
	{
		return flags;
	}

	private void SetFlags(ushort value)
	{
		flags = value;
	}

	/// <summary>
	/// Reads 14 bytes of fixed fields (4+4+4+2) and then the text value. The order of the reads
	/// must match the stream layout.
	/// </summary>
	public static CodeRecord Create(IBinaryStream stream, ResourceIndex layoutInfo, int index, OpCode owner)
	{
		var @this = new CodeRecord();
		// Node bookkeeping is set before any bytes are read from the stream.
		@this.SetLayoutInfo(layoutInfo);
		@this.SetIndex(index);
		@this.SetOwner(owner);
		@this.SetBaseAddress(stream.ReadUInt32());
		@this.SetSource((EntryKind2)stream.ReadUInt32());
		@this.SetLength(stream.ReadUInt32());
		@this.SetFlags(stream.ReadUInt16());
		@this.Metadata = stream.ReadNativeText();
		return @this;
	}
}
