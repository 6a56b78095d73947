/*
 * Parses one record from a binary stream: two 16-bit fields, a 32-bit size and a PacketHeader2,
 * followed by as many WordPair entries as fit in the remaining declared length. The setters are
 * private, so Read is where a record gets its values, and it leaves the stream just past the last
 * whole entry.
 */
using System.Collections.Generic;
using System.IO;

public sealed class BinaryRecord : SequenceNode {
    public static readonly OpCode[] DefaultKinds = { OpCode.BinaryRecord };

    private Category header;
    private ushort flags;
    private uint size;
    private PacketHeader2 data;
    private WordPair[] entries;

    public Category GetHeader() {
        return header;
    }


    private void SetHeader(Category value) {
        header = value;
    }


    public ushort GetFlags() {
        return flags;
    }


    private void SetFlags(ushort value) {
        flags = value;
    }


    public uint GetSize() {
        return size;
    }


    private void SetSize(uint value) {
        size = value;
    }


    public PacketHeader2 GetData() {
        return data;
    }


    private void SetData(PacketHeader2 value) {
        data = value;
    }


    public WordPair[] GetEntries() {
        return entries;
    }


    private void SetEntries(WordPair[] value) {
        entries = value;
    }


    public static BinaryRecord Read(IBinaryStream stream, ResourceIndex layoutInfo, int index, OpCode owner, uint length) {
        long start = stream.Position;

        BinaryRecord record = new();
        record.SetLayoutInfo(layoutInfo);
        record.SetIndex(index);
        record.SetOwner(owner);
        record.SetHeader((Category)stream.ReadUInt16());
        record.SetFlags(stream.ReadUInt16());
        record.SetSize(stream.ReadUInt32());
        record.SetData(PacketHeader2.Read(stream));

        BinaryRecord result = record;
        // Remaining bytes are the caller's length minus what the header consumed since the start
        // position; a negative result means the header ran past the record.
        long remaining = (long)length - (stream.Position - start);
        if (remaining < 0)
            throw new InvalidDataException("Record length is smaller than its header.");

        // Entries are counted at 4 bytes each, rounding down: with 18 bytes left, 4 entries are
        // read and the last 2 bytes stay unread.
        long count = remaining / 4;
        List<WordPair> entries = new();

        for (long i = 0; i < count; i++)
            entries.Add(WordPair.Read(stream));

        result.SetEntries(entries.ToArray());

        return result;
    }
}
