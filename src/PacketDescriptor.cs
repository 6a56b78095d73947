/// <summary>
/// Holds one packet descriptor record read from a binary stream. Create sets its layout, position
/// and owning opcode, then reads a 32-bit handle, a 32-bit timeout, 16-bit flags and a text value,
/// in that order. The setters are private, so only Create fills these fields, while Context stays
/// publicly writable.
/// </summary>
public sealed class PacketDescriptor : SequenceNode
{
    private BufferHandle handle;
    private uint timeoutMs;
    private ushort flags;
    public NativeTextValue Context;

    public static readonly OpCode[] DefaultCodes = new OpCode[] { OpCode.PacketDescriptor };

    public BufferHandle GetHandle()
    {
        return handle;
    }

    private void SetHandle(BufferHandle value)
    {
        handle = value;
    }

    public uint GetTimeoutMs()
    {
        return timeoutMs;
    }

    private void SetTimeoutMs(uint value)
    {
        timeoutMs = value;
    }

    public ushort GetFlags()
    {
        return flags;
    }

    private void SetFlags(ushort value)
    {
        flags = value;
    }

    public static PacketDescriptor Create(IBinaryStream stream, ResourceIndex index, int position, OpCode code)
    {
        PacketDescriptor descriptor = new PacketDescriptor();
        descriptor.SetLayoutInfo(index);
        descriptor.SetIndex(position);
        descriptor.SetOwner(code);
        // The reads must follow the stream's layout; reordering them would misalign every later
        // field.
        descriptor.SetHandle((BufferHandle)stream.ReadUInt32());
        descriptor.SetTimeoutMs(stream.ReadUInt32());
        descriptor.SetFlags(stream.ReadUInt16());
        descriptor.Context = stream.ReadNativeText();
        return descriptor;
    }
}
