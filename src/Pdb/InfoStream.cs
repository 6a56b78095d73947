/*
 * The PDB info stream (stream 1): the header (version, signature, age, GUID), then the map of
 * named streams (a buffer of names and a hash table from name offset to stream number).
 */
using System.Collections.Generic;

public sealed class InfoStream
{
    private readonly Dictionary<string, int> namedStreams = new Dictionary<string, int>();
    private readonly Lazy2<StringTable> names;

    public FileHeader3 Header { get; }

    public InfoStream(DwarfReader session, IBinaryStream stream)
    {
        stream.Position = 0;
        Header = FileHeader3.Read(stream);
        uint bufferSize = stream.ReadUInt32();
        IBinaryStream buffer = stream.Slice(bufferSize);
        // Hash table: size, capacity, the bit vectors of present and deleted slots, then one
        // (name offset, stream) pair per present slot.
        uint size = stream.ReadUInt32();
        stream.ReadUInt32();
        uint presentWords = stream.ReadUInt32();
        uint[] present = new uint[presentWords];
        for (int i = 0; i < present.Length; i++)
        {
            present[i] = stream.ReadUInt32();
        }
        uint deletedWords = stream.ReadUInt32();
        stream.SeekTo(deletedWords * 4);
        for (int i = 0; i < size; i++)
        {
            uint offset = stream.ReadUInt32();
            int index = stream.ReadInt32();
            buffer.Position = offset;
            namedStreams[buffer.ReadNativeText().GetText()] = index;
        }
        names = new Lazy2<StringTable>(() =>
        {
            if (!namedStreams.TryGetValue("/names", out int index))
            {
                return null;
            }
            IBinaryStream names = session.GetProvider().GetStream(index);
            return names == null ? null : new StringTable(names);
        });
    }

    /// <summary>
    /// The stream number of a named stream, or -1.
    /// </summary>
    public int GetNamedStream(string name)
    {
        return namedStreams.TryGetValue(name, out int index) ? index : -1;
    }

    /// <summary>
    /// The string table of the "/names" stream; null when the PDB has none.
    /// </summary>
    public StringTable GetNames()
    {
        return names.Value;
    }
}
