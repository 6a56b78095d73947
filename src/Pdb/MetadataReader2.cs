/*
 * A symbol hash table of a PDB (the GSI of the globals stream, also inside the publics stream):
 * hash records that point into the symbol record stream, then a bitmap of the non-empty buckets
 * and, for each of them, where its records start. A name's bucket is its hashStringV1 modulo the
 * bucket count (4096).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

public sealed class MetadataReader2
{
    /// <summary>
    /// Number of buckets (IPHR_HASH); the bitmap has one bit more.
    /// </summary>
    private const int BucketCount = 4096;

    /// <summary>
    /// Bucket starts count hash records as 12 bytes each, their size in the writer's memory.
    /// </summary>
    private const int RecordSizeInMemory = 12;

    private readonly List<SequenceNode> entries = new List<SequenceNode>();
    private readonly LookupEntry[] sections;

    /// <summary>
    /// stream stands at the hash header; symbols is the symbol record stream the records point
    /// into.
    /// </summary>
    public MetadataReader2(IBinaryStream stream, ResourceIndex symbols)
    {
        if (stream.ReadUInt32() != uint.MaxValue)
        {
            throw new InvalidDataException();
        }
        stream.ReadUInt32();
        uint recordBytes = stream.ReadUInt32();
        uint bucketBytes = stream.ReadUInt32();
        int count = (int)(recordBytes / 8);
        for (int i = 0; i < count; i++)
        {
            // Offsets are stored plus one; the reference count is not used.
            int offset = stream.ReadInt32() - 1;
            stream.ReadInt32();
            symbols.TryGetItemByOffset(offset, out SequenceNode node);
            entries.Add(node);
        }
        if (bucketBytes == 0)
        {
            return;
        }
        uint[] bitmap = new uint[(BucketCount + 1 + 31) / 32];
        for (int i = 0; i < bitmap.Length; i++)
        {
            bitmap[i] = stream.ReadUInt32();
        }
        sections = new LookupEntry[BucketCount];
        int previous = -1;
        for (int bucket = 0; bucket < BucketCount; bucket++)
        {
            if ((bitmap[bucket / 32] & (1u << (bucket % 32))) == 0)
            {
                continue;
            }
            int start = stream.ReadInt32() / RecordSizeInMemory;
            sections[bucket].Start = start;
            if (previous >= 0)
            {
                sections[previous].End = start;
            }
            previous = bucket;
        }
        if (previous >= 0)
        {
            sections[previous].End = count;
        }
    }

    /// <summary>
    /// The symbols of the hash records, in record order; null where a record points at no symbol.
    /// </summary>
    public IReadOnlyList<SequenceNode> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// The buckets; null when the table has none.
    /// </summary>
    public LookupEntry[] GetSections()
    {
        return sections;
    }

    public IEnumerable<LinkedEntry> GetFields()
    {
        return entries.OfType<LinkedEntry>();
    }

    public IEnumerable<ArrayItemReader> GetMethods()
    {
        return entries.OfType<ArrayItemReader>();
    }

    public IEnumerable<EncodedInstruction> GetTypes()
    {
        return entries.OfType<EncodedInstruction>();
    }

    public IReadOnlyList<LinkedEntry> GetDataSymbols()
    {
        return GetFields().ToList();
    }

    public IReadOnlyList<PacketDescriptor> GetPublicSymbols()
    {
        return entries.OfType<PacketDescriptor>().ToList();
    }
}
