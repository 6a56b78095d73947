/// <summary>
/// The compiler that built a module (S_COMPILE3): flags, target processor, front-end and back-end
/// versions (major, minor, build, QFE each) and the compiler's version text.
/// </summary>
public sealed class MethodRecord : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_COMPILE3 };

    private ObjectHandle flags;
    private BlockHandle machine;
    private ushort[] frontEndVersion;
    private ushort[] backEndVersion;

    public NativeTextValue Version;

    public ObjectHandle GetFlags() => flags;

    public BlockHandle GetMachine() => machine;

    public ushort[] GetFrontEndVersion() => frontEndVersion;

    public ushort[] GetBackEndVersion() => backEndVersion;

    public static MethodRecord Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        MethodRecord result = new MethodRecord();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.flags = (ObjectHandle)stream.ReadUInt32();
        result.machine = (BlockHandle)stream.ReadUInt16();
        result.frontEndVersion = new ushort[] { stream.ReadUInt16(), stream.ReadUInt16(), stream.ReadUInt16(), stream.ReadUInt16() };
        result.backEndVersion = new ushort[] { stream.ReadUInt16(), stream.ReadUInt16(), stream.ReadUInt16(), stream.ReadUInt16() };
        result.Version = stream.ReadNativeText();
        return result;
    }
}
