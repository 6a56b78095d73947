/*
 * The type records of the TPI stream. The records are listed once (kind, offset, length) and each
 * is read on first request, by type index or by kind, on the one shared stream. With a hash stream
 * the types are also chained by the bucket of their name hash, which lets forward references find
 * their definitions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public sealed class DebugInfoReader
{
    /// <summary>
    /// One record of the stream: its kind, and where its body starts and how long it is.
    /// </summary>
    public sealed class EntryRecord
    {
        public RecordKind2 Kind;

        public long Offset;

        public uint Length;
    }

    private readonly IBinaryStream stream;
    private readonly List<EntryRecord> entries = new List<EntryRecord>();
    private readonly ItemList<ContentOwner> items;
    private readonly LazyCache<RecordKind2, ContentOwner[]> itemsByKind;
    private readonly TreeNode2[] buckets;

    public HashHeader Header { get; }

    /// <summary>
    /// hashStream is the TPI hash stream, or null when the PDB has none.
    /// </summary>
    public DebugInfoReader(IBinaryStream stream, IBinaryStream hashStream)
    {
        this.stream = stream;
        stream.Position = 0;
        Header = HashHeader.Read(stream);
        long position = Header.GetHeaderSize();
        long end = Math.Min(stream.GetLength(), position + Header.GetRecordBytes());
        while (position + 4 <= end)
        {
            stream.Position = position;
            ushort length = stream.ReadUInt16();
            RecordKind2 kind = (RecordKind2)stream.ReadUInt16();
            entries.Add(new EntryRecord { Kind = kind, Offset = position + 4, Length = (uint)(length - 2) });
            position += length + 2;
        }
        items = new ItemList<ContentOwner>(entries.Count, CreateItem);
        itemsByKind = new LazyCache<RecordKind2, ContentOwner[]>(GetByKind);

        // Each type's hash value is its bucket; a bucket lists its types from the last one back.
        if (hashStream != null && Header.GetHashKeySize() == 4 && Header.GetBucketCount() > 0)
        {
            buckets = new TreeNode2[Header.GetBucketCount()];
            hashStream.Position = Header.GetHashValueOffset();
            int count = (int)Math.Min(Header.GetHashValueLength() / 4, (uint)entries.Count);
            for (int i = 0; i < count; i++)
            {
                uint bucket = hashStream.ReadUInt32();
                if (bucket < buckets.Length)
                {
                    buckets[bucket] = new TreeNode2(PrimitiveType.FromIndex(i), buckets[bucket]);
                }
            }
        }
    }

    public IReadOnlyList<EntryRecord> Entries()
    {
        return entries;
    }

    /// <summary>
    /// Null when there is no hash stream.
    /// </summary>
    public TreeNode2[] BucketArray()
    {
        return buckets;
    }

    /// <summary>
    /// The record of a type index; null for a simple type, an index outside the stream or a kind
    /// without a reader.
    /// </summary>
    [IndexerName("Items")]
    public ContentOwner this[PrimitiveType type]
    {
        get
        {
            if (type.IsPrimitive())
            {
                return null;
            }
            long index = (long)type.GetRawValue() - Header.GetFirstIndex();
            if (index < 0 || index >= entries.Count)
            {
                return null;
            }
            return items[(int)index];
        }
    }

    [IndexerName("Items")]
    public ContentOwner[] this[RecordKind2 kind] => itemsByKind[kind];

    private ContentOwner[] GetByKind(RecordKind2 kind)
    {
        List<ContentOwner> list = new List<ContentOwner>();
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i].Kind == kind && items[i] != null)
            {
                list.Add(items[i]);
            }
        }
        return list.ToArray();
    }

    private ContentOwner CreateItem(int index)
    {
        EntryRecord entry = entries[index];
        lock (stream)
        {
            stream.Position = entry.Offset;
            switch (entry.Kind)
            {
                case RecordKind2.LF_MODIFIER:
                    return OperandInstruction.Create(stream, entry.Kind);
                case RecordKind2.LF_POINTER:
                    return PacketHeader.Create(stream, entry.Kind);
                case RecordKind2.LF_PROCEDURE:
                    return ParameterNode.Create(stream, entry.Kind);
                case RecordKind2.LF_MFUNCTION:
                    return EncodedInstruction2.Create(stream, entry.Kind);
                case RecordKind2.LF_ARRAY:
                    return FieldNode.Create(stream, entry.Kind);
                case RecordKind2.LF_CLASS:
                case RecordKind2.LF_STRUCTURE:
                case RecordKind2.LF_INTERFACE:
                    return ItemRange.Create(stream, entry.Kind);
                case RecordKind2.LF_UNION:
                    return CachedValue.Create(stream, entry.Kind);
                case RecordKind2.LF_ENUM:
                    return ValueBinding.Create(stream, entry.Kind);
                case RecordKind2.LF_BITFIELD:
                    return ChannelInfo.Create(stream, entry.Kind);
                case RecordKind2.LF_FIELDLIST:
                    return OperandSequence.Create(stream, entry.Kind, entry.Offset + entry.Length);
                case RecordKind2.LF_MFUNC_ID:
                    return PairBinding.FromSource(stream, entry.Kind);
            }
        }
        return null;
    }
}
