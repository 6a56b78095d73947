/// <summary>
/// Holds a control block's packed state, attribute flags, record type and two native text values,
/// and decodes single flags and two-bit fields from the attributes. The setters are protected, so
/// only derived types fill these values.
/// </summary>
public class ControlBlock : ContentOwner
{
    private ushort packedState;
    private AttributeFlags attributes;
    private PrimitiveType record;
    public NativeTextValue Primary;
    public NativeTextValue Secondary;

    public ushort GetPackedState()
    {
        return packedState;
    }

    protected void SetPackedState(ushort value)
    {
        packedState = value;
    }

    public AttributeFlags GetAttributes()
    {
        return attributes;
    }

    protected void SetAttributes(AttributeFlags value)
    {
        attributes = value;
    }

    public PrimitiveType GetRecord()
    {
        return record;
    }

    protected void SetRecord(PrimitiveType value)
    {
        record = value;
    }

    public bool HasBit512()
    {
        return (GetAttributes() & AttributeFlags.Bit512) != 0;
    }

    public bool HasBit8()
    {
        return (GetAttributes() & AttributeFlags.Bit8) != 0;
    }

    public bool HasBit128()
    {
        return (GetAttributes() & AttributeFlags.Bit128) != 0;
    }

    public Level GetLevel()
    {
        // Keeps bits 11 and 12 of the attributes (mask 6144) and shifts them down, so the result
        // is 0 to 3; for example, attributes 0x1000 give 2.
        return (Level)(byte)(((ushort)GetAttributes() & 6144) >> 11);
    }

    public Kind GetKind()
    {
        // The same pattern applied to the top two bits (mask 49152), so the result is again 0 to
        // 3.
        return (Kind)(byte)(((ushort)GetAttributes() & 49152) >> 14);
    }
}
