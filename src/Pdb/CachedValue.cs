/// <summary>
/// A union type (LF_UNION): member count, properties, field list, size in bytes, name and unique
/// name.
/// </summary>
public sealed class CachedValue : ControlBlock
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_UNION };

    private ulong length;

    public ulong GetLength() => length;

    public static CachedValue Create(IBinaryStream stream, RecordKind2 kind)
    {
        CachedValue union = new CachedValue();
        union.SetContent(kind);
        union.SetPackedState(stream.ReadUInt16());
        union.SetAttributes((AttributeFlags)stream.ReadUInt16());
        union.SetRecord(PrimitiveType.FromToken(stream));
        union.length = stream.ReadNumeric();
        union.Primary = stream.ReadNativeText();
        if (union.HasBit512())
        {
            union.Secondary = stream.ReadNativeText();
        }
        return union;
    }
}
