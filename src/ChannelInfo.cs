/// <summary>
/// Describes a channel-info record made of a header primitive followed by a major byte and a minor
/// byte. Because the setters are private, Create is the only way to build one.
/// </summary>
public sealed class ChannelInfo : ContentOwner
{
    private PrimitiveType header;
    private byte major;
    private byte minor;

    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.ChannelInfo };

    public PrimitiveType GetHeader()
    {
        return header;
    }

    private void SetHeader(PrimitiveType value)
    {
        header = value;
    }

    public byte GetMajor()
    {
        return major;
    }

    private void SetMajor(byte value)
    {
        major = value;
    }

    public byte GetMinor()
    {
        return minor;
    }

    private void SetMinor(byte value)
    {
        minor = value;
    }

    public static ChannelInfo Create(IBinaryStream stream, RecordKind2 kind)
    {
        // Fields are read in stream order: the header token, then major, then minor. The stream
        // must therefore be positioned at the record body, and the kind passed in is stored as the
        // content.
        var info = new ChannelInfo();
        info.SetContent(kind);
        info.SetHeader(PrimitiveType.FromToken(stream));
        info.SetMajor(stream.ReadByte());
        info.SetMinor(stream.ReadByte());
        return info;
    }
}
