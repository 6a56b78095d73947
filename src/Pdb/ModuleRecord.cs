/// <summary>
/// A reference to a procedure in a module's symbol stream (S_PROCREF, S_LPROCREF): name checksum,
/// offset of the symbol in the module stream, one-based module index and name.
/// </summary>
public sealed class ModuleRecord : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_PROCREF, OpCode.S_LPROCREF };

    private uint firstValue;

    private uint secondValue;

    private ushort flagValue;

    public NativeTextValue Name;

    public uint GetFirstValue()
    {
        return firstValue;
    }

    public uint GetSecondValue()
    {
        return secondValue;
    }

    public ushort GetFlagValue()
    {
        return flagValue;
    }

    public static ModuleRecord Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        ModuleRecord result = new ModuleRecord();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.firstValue = stream.ReadUInt32();
        result.secondValue = stream.ReadUInt32();
        result.flagValue = stream.ReadUInt16();
        result.Name = stream.ReadNativeText();
        return result;
    }
}
