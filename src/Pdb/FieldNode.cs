/// <summary>
/// An array type (LF_ARRAY): element type, index type, size in bytes and name.
/// </summary>
public sealed class FieldNode : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_ARRAY };

    private PrimitiveType elementType;
    private PrimitiveType indexType;
    private ulong length;

    public NativeTextValue Name;

    public PrimitiveType GetElementType() => elementType;

    public PrimitiveType GetIndexType() => indexType;

    public ulong GetLength() => length;

    public static FieldNode Create(IBinaryStream stream, RecordKind2 kind)
    {
        FieldNode array = new FieldNode();
        array.SetContent(kind);
        array.elementType = PrimitiveType.FromToken(stream);
        array.indexType = PrimitiveType.FromToken(stream);
        array.length = stream.ReadNumeric();
        array.Name = stream.ReadNativeText();
        return array;
    }
}
