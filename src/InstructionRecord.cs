/// <summary>
/// Holds one fixed-layout instruction record read from a binary stream. Create is the only code
/// that sets fields: it starts from a zeroed value and fills every field in declaration order. The
/// stream must therefore supply a uint, a Descriptor, a PackedFlags2, a ushort, three uints, two
/// ushorts and three uints in exactly that sequence, with Descriptor.Read and
/// PackedFlags2.FromReader consuming their own bytes in between. The setters are private, so
/// outside code can only read a record through its readonly getters. A short or failing stream
/// raises whatever the stream's read methods throw, and no partial record is returned.
/// </summary>
public struct InstructionRecord
{
    private uint rawValue;
    private Descriptor kind;
    private PackedFlags2 encoding;
    private ushort sizeBits;
    private uint offsetA;
    private uint offsetB;
    private uint offsetC;
    private ushort lengthA;
    private ushort lengthB;
    private uint indexA;
    private uint indexB;
    private uint indexC;

    public readonly uint GetRawValue()
    {
        return rawValue;
    }

    private void SetRawValue(uint value)
    {
        rawValue = value;
    }

    public readonly Descriptor GetKind()
    {
        return kind;
    }

    private void SetKind(Descriptor value)
    {
        kind = value;
    }

    public readonly PackedFlags2 GetEncoding()
    {
        return encoding;
    }

    private void SetEncoding(PackedFlags2 value)
    {
        encoding = value;
    }

    public readonly ushort GetSizeBits()
    {
        return sizeBits;
    }

    private void SetSizeBits(ushort value)
    {
        sizeBits = value;
    }

    public readonly uint GetOffsetA()
    {
        return offsetA;
    }

    private void SetOffsetA(uint value)
    {
        offsetA = value;
    }

    public readonly uint GetOffsetB()
    {
        return offsetB;
    }

    private void SetOffsetB(uint value)
    {
        offsetB = value;
    }

    public readonly uint GetOffsetC()
    {
        return offsetC;
    }

    private void SetOffsetC(uint value)
    {
        offsetC = value;
    }

    public readonly ushort GetLengthA()
    {
        return lengthA;
    }

    private void SetLengthA(ushort value)
    {
        lengthA = value;
    }

    public readonly ushort GetLengthB()
    {
        return lengthB;
    }

    private void SetLengthB(ushort value)
    {
        lengthB = value;
    }

    public readonly uint GetIndexA()
    {
        return indexA;
    }

    private void SetIndexA(uint value)
    {
        indexA = value;
    }

    public readonly uint GetIndexB()
    {
        return indexB;
    }

    private void SetIndexB(uint value)
    {
        indexB = value;
    }

    public readonly uint GetIndexC()
    {
        return indexC;
    }

    private void SetIndexC(uint value)
    {
        indexC = value;
    }

    public static InstructionRecord Create(IBinaryStream stream)
    {
        InstructionRecord record = default(InstructionRecord);
        record.SetRawValue(stream.ReadUInt32());
        record.SetKind(Descriptor.Read(stream));
        record.SetEncoding(PackedFlags2.FromReader(stream));
        record.SetSizeBits(stream.ReadUInt16());
        record.SetOffsetA(stream.ReadUInt32());
        record.SetOffsetB(stream.ReadUInt32());
        record.SetOffsetC(stream.ReadUInt32());
        record.SetLengthA(stream.ReadUInt16());
        record.SetLengthB(stream.ReadUInt16());
        record.SetIndexA(stream.ReadUInt32());
        record.SetIndexB(stream.ReadUInt32());
        record.SetIndexC(stream.ReadUInt32());
        return record;
    }
}
