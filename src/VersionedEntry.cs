/// <summary>
/// Pairs a flags word and a version number with an OpCode payload.
/// </summary>
public struct VersionedEntry
{
    public uint Flags;

    public ushort Version;

    public OpCode Payload;
}
