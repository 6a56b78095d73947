/// <summary>
/// A reference to an annotation in a module's symbol stream (S_ANNOTATIONREF): name checksum,
/// offset of the symbol in the module stream, one-based module index and name.
/// </summary>
public sealed class FileHeader4 : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_ANNOTATIONREF };

    private uint checksum;

    private uint offset;

    private ushort module;

    public NativeTextValue Name;

    public uint GetChecksum()
    {
        return checksum;
    }

    public uint GetOffset()
    {
        return offset;
    }

    public ushort GetModule()
    {
        return module;
    }

    public static FileHeader4 Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        FileHeader4 result = new FileHeader4();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.checksum = stream.ReadUInt32();
        result.offset = stream.ReadUInt32();
        result.module = stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
