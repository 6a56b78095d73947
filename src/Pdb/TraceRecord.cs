/// <summary>
/// A data member of a field list (LF_MEMBER): attributes, type, offset in the object and name.
/// </summary>
public sealed class TraceRecord : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_MEMBER };

    private PackedHeader attributes;
    private PrimitiveType location;
    private ulong offset;

    public NativeTextValue Name;

    public PackedHeader GetAttributes() => attributes;

    public PrimitiveType GetLocation() => location;

    public ulong GetOffset() => offset;

    public static TraceRecord Create(IBinaryStream stream, RecordKind2 kind)
    {
        TraceRecord member = new TraceRecord();
        member.SetContent(kind);
        member.attributes = PackedHeader.FromSource(stream);
        member.location = PrimitiveType.FromToken(stream);
        member.offset = stream.ReadNumeric();
        member.Name = stream.ReadNativeText();
        return member;
    }
}
