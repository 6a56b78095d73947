/// <summary>
/// A section contribution of the PDB DBI stream (28 bytes): section, padding, offset, size,
/// characteristics, module index, padding, data CRC and relocation CRC.
/// </summary>
public struct Descriptor
{
    public ushort Section;

    public int Offset;

    public int Size;

    public uint Characteristics;

    public ushort ModuleIndex;

    public uint DataCrc;

    public uint RelocationCrc;

    public static Descriptor Read(IBinaryStream stream)
    {
        Descriptor descriptor = default;
        descriptor.Section = stream.ReadUInt16();
        stream.ReadUInt16();
        descriptor.Offset = stream.ReadInt32();
        descriptor.Size = stream.ReadInt32();
        descriptor.Characteristics = stream.ReadUInt32();
        descriptor.ModuleIndex = stream.ReadUInt16();
        stream.ReadUInt16();
        descriptor.DataCrc = stream.ReadUInt32();
        descriptor.RelocationCrc = stream.ReadUInt32();
        return descriptor;
    }
}
