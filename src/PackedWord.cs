/// <summary>
/// Wraps a 16-bit word. GetLowByte returns bits 0–7, GetHighByte returns bits 8–14 shifted down,
/// and HasHighBit tests bit 15. For example, 0x81A2 gives 0xA2, 0x01 and true.
/// </summary>
public struct PackedWord
{
	private readonly ushort _value;

	public readonly ushort Value => _value;

	public PackedWord(ushort value)
	{
		_value = value;
	}

	public ushort GetLowByte()
	{
		return (ushort)(Value & 0xFF);
	}

	public ushort GetHighByte()
	{
		return (ushort)((Value & 0x7F00) >> 8);
	}

	public bool HasHighBit()
	{
		return (Value & 0x8000) != 0;
	}

	public static PackedWord Read(IBinaryStream stream)
	{
		return new PackedWord(stream.ReadUInt16());
	}
}
