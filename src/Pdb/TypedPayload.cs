/// <summary>
/// The continuation of a long field list (LF_INDEX): the field list record that holds the rest.
/// </summary>
public sealed class TypedPayload : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_INDEX };

    private PrimitiveType payload;

    public PrimitiveType GetPayload() => payload;

    public static TypedPayload Create(IBinaryStream stream, RecordKind2 kind)
    {
        TypedPayload index = new TypedPayload();
        index.SetContent(kind);
        // Two padding bytes come before the type.
        stream.ReadUInt16();
        index.payload = PrimitiveType.FromToken(stream);
        return index;
    }
}
