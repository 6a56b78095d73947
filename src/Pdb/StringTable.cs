/*
 * The PDB string table (the "/names" stream): a header (signature, version, buffer size), the
 * zero-terminated strings, then a hash of them. Strings are found by their offset in the buffer.
 */
using System.IO;

public sealed class StringTable
{
    private const uint Signature = 0xeffeeffe;

    private readonly IBinaryStream strings;

    public StringTable(IBinaryStream stream)
    {
        stream.Position = 0;
        if (stream.ReadUInt32() != Signature)
        {
            throw new InvalidDataException();
        }
        stream.ReadUInt32();
        uint size = stream.ReadUInt32();
        strings = stream.Slice(size);
    }

    /// <summary>
    /// The string at an offset in the buffer.
    /// </summary>
    public string GetString(uint offset)
    {
        lock (strings)
        {
            strings.Position = offset;
            return strings.ReadNativeText().GetText();
        }
    }
}
