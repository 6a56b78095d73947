/// <summary>
/// The frame's security cookie (S_FRAMECOOKIE): offset from the register, the register, the
/// cookie kind and flags.
/// </summary>
public sealed class CommandItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_FRAMECOOKIE };

    private uint offset;
    private Category register;
    private byte cookieKind;
    private byte flags;

    public uint GetOffset() => offset;

    public Category GetRegister() => register;

    public byte GetCookieKind() => cookieKind;

    public byte GetFlags() => flags;

    public static CommandItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        CommandItemReader result = new CommandItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.offset = stream.ReadUInt32();
        result.register = (Category)stream.ReadUInt16();
        result.cookieKind = stream.ReadByte();
        result.flags = stream.ReadByte();
        return result;
    }
}
