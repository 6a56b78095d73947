/// <summary>
/// A header record read from a binary stream
/// </summary>
public sealed class Header : SequenceNode
{
    /// <summary>
    /// Filled only by Create, in declaration order; the getters return them unchanged.
    /// </summary>
    private uint firstValue;
    private uint secondValue;
    private uint thirdValue;
    private uint fourthValue;
    private uint fifthValue;
    private ushort sixthValue;
    private Extra extra;

    /// <summary>
    /// Single-entry array holding OpCode.Header.
    /// </summary>
    public static readonly OpCode[] Defaults = new OpCode[] { OpCode.Header };

    public uint GetFirstValue()
    {
        return firstValue;
    }

    public uint GetSecondValue()
    {
        return secondValue;
    }

    public uint GetThirdValue()
    {
        return thirdValue;
    }

    public uint GetFourthValue()
    {
        return fourthValue;
    }

    public uint GetFifthValue()
    {
        return fifthValue;
    }

    public ushort GetSixthValue()
    {
        return sixthValue;
    }

    public Extra GetExtra()
    {
        return extra;
    }

    /// <summary>
    /// Sets layout, index and owner first, then reads five UInt32 values, one UInt16 and a UInt32
    /// cast to Extra, 26 bytes in all. The read order must match the stream layout, since each read
    /// advances the reader.
    /// </summary>
    public static Header Create(IBinaryStream reader, ResourceIndex layout, int index, OpCode owner)
    {
        Header result = new Header();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.firstValue = reader.ReadUInt32();
        result.secondValue = reader.ReadUInt32();
        result.thirdValue = reader.ReadUInt32();
        result.fourthValue = reader.ReadUInt32();
        result.fifthValue = reader.ReadUInt32();
        result.sixthValue = reader.ReadUInt16();
        // The raw value is cast without a range check, so values not named in Extra are kept as
        // they are.
        result.extra = (Extra)reader.ReadUInt32();
        return result;
    }
}
