/// <summary>
/// A register-relative local (S_REGREL32): offset from the register, type, register and name.
/// </summary>
public sealed class TrainerInfo : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_REGREL32 };

    private uint offset;
    private PrimitiveType header;
    private Category register;

    public NativeTextValue Name;

    public uint GetOffset() => offset;

    public PrimitiveType GetHeader() => header;

    public Category GetRegister() => register;

    public static TrainerInfo Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        TrainerInfo result = new TrainerInfo();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.offset = stream.ReadUInt32();
        result.header = PrimitiveType.FromToken(stream);
        result.register = (Category)stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
