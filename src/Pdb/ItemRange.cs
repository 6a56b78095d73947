/// <summary>
/// A class, structure or interface type (LF_CLASS, LF_STRUCTURE, LF_INTERFACE): member count,
/// properties, field list, derivation list, vtable shape, size in bytes, name and unique name.
/// </summary>
public sealed class ItemRange : ControlBlock
{
    public static readonly RecordKind2[] RangeFlags = new RecordKind2[] { RecordKind2.LF_CLASS, RecordKind2.LF_STRUCTURE, RecordKind2.LF_INTERFACE };

    private PrimitiveType derived;
    private PrimitiveType shape;
    private ulong length;

    public PrimitiveType GetDerived() => derived;

    public PrimitiveType GetShape() => shape;

    public ulong GetLength() => length;

    public static ItemRange Create(IBinaryStream stream, RecordKind2 kind)
    {
        ItemRange range = new ItemRange();
        range.SetContent(kind);
        range.SetPackedState(stream.ReadUInt16());
        range.SetAttributes((AttributeFlags)stream.ReadUInt16());
        range.SetRecord(PrimitiveType.FromToken(stream));
        range.derived = PrimitiveType.FromToken(stream);
        range.shape = PrimitiveType.FromToken(stream);
        range.length = stream.ReadNumeric();
        range.Primary = stream.ReadNativeText();
        if (range.HasBit512())
        {
            range.Secondary = stream.ReadNativeText();
        }
        return range;
    }
}
