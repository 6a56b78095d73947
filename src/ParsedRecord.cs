/// <summary>
/// A record built only through Read, which attaches the layout info, index and owner and then reads
/// four fields in a fixed order: a header token, a 32-bit offset, a 16-bit payload kind and a
/// native text trailer. Header, offset and payload have private setters, while trailer is a public
/// field.
/// </summary>
public sealed class ParsedRecord : SequenceNode
{
    public static readonly OpCode[] TagCodes = new OpCode[]
    {
        (OpCode)4435,
    };

    private PrimitiveType header;

    private uint offset;

    private PayloadKind payload;

    public NativeTextValue trailer;

    public PrimitiveType GetHeader() => this.header;

    private void SetHeader(PrimitiveType value) => this.header = value;

    public uint GetOffset() => this.offset;

    private void SetOffset(uint value) => this.offset = value;

    public PayloadKind GetPayload() => this.payload;

    private void SetPayload(PayloadKind value) => this.payload = value;

    /// <summary>
    /// Read <see cref="ParsedRecord"/> from a stream.
    /// </summary>
    public static ParsedRecord Read(IBinaryStream stream, ResourceIndex layoutInfo, int index, OpCode owner)
    {
        ParsedRecord record = new();

        record.SetLayoutInfo(layoutInfo);
        record.SetIndex(index);
        record.SetOwner(owner);

        record.SetHeader(PrimitiveType.FromToken(stream));
        record.SetOffset(stream.ReadUInt32());
        // Any 16-bit value is cast, including values with no named PayloadKind member.
        record.SetPayload((PayloadKind)stream.ReadUInt16());

        record.trailer = stream.ReadNativeText();

        return record;
    }
}
