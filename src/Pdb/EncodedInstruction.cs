/// <summary>
/// A thread-local data symbol (S_LTHREAD32, S_GTHREAD32): type, offset in the TLS block, segment
/// and name.
/// </summary>
public sealed class EncodedInstruction : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_LTHREAD32, OpCode.S_GTHREAD32 };

    private PrimitiveType header;

    private uint address;

    private ushort size;

    public NativeTextValue Metadata;

    public PrimitiveType GetHeader()
    {
        return header;
    }

    public uint GetAddress()
    {
        return address;
    }

    public ushort GetSize()
    {
        return size;
    }

    public static EncodedInstruction Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        EncodedInstruction result = new EncodedInstruction();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.header = PrimitiveType.FromToken(stream);
        result.address = stream.ReadUInt32();
        result.size = stream.ReadUInt16();
        result.Metadata = stream.ReadNativeText();
        return result;
    }
}
