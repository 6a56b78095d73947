/// <summary>
/// The object file a module was built from (S_OBJNAME): signature and path.
/// </summary>
public sealed class TokenEntry : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_OBJNAME };

    private uint signature;

    public NativeTextValue Name;

    public uint GetSignature() => signature;

    public static TokenEntry Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        TokenEntry result = new TokenEntry();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.signature = stream.ReadUInt32();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
