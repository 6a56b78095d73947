/*
 * Walks a stream of length-prefixed symbol records once to build a header list holding each
 * record's start offset plus 4, its kind and its length. It creates a record object only when one
 * is asked for, by seeking to its offset and choosing a reader by kind. Records can be reached by
 * position, by kind, or by exact stream offset through a binary search over the headers. Every
 * record creation moves the Position of the one shared stream, which GetStream also hands out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

public sealed class ResourceIndex
{
    /// <summary>
    /// Holds one header per record in stream order; the offset search relies on Flags rising with
    /// that order.
    /// </summary>
    private List<VersionedEntry> _entries;
    /// <summary>
    /// Record objects by position, produced through CreateItem.
    /// </summary>
    private ItemList<SequenceNode> _items;
    /// <summary>
    /// Per-kind record arrays, produced through GetByType.
    /// </summary>
    private LazyCache<OpCode, SequenceNode[]> _itemsByType;
    /// <summary>
    /// Set only by the CodeBlock2 constructor; it stays null when the index is built straight from
    /// a stream.
    /// </summary>
    private readonly CodeBlock2? _source;
    private readonly IBinaryStream _stream;

    /// <summary>
    /// Passing -1 as end makes the other constructor read the context stream through to its full
    /// length.
    /// </summary>
    public ResourceIndex(CodeBlock2 source)
        : this(source.GetContext(), -1L)
    {
        _source = source;
    }

    /// <summary>
    /// Parsing starts at the stream's current Position. An end below zero or past the stream length
    /// is clamped to the length.
    /// </summary>
    public ResourceIndex(IBinaryStream input, long end = -1)
    {
        _stream = input;

        var start = input.Position;
        if (end < 0 || end > input.GetLength())
        {
            end = input.GetLength();
        }

        // The capacity is only an estimate of one record per 35 bytes; a wrong guess just costs a
        // list resize.
        _entries = new List<VersionedEntry>((int)((end - start) / 35L));

        while (start < end)
        {
            // Any header whose major part is below 2 throws, so one bad header makes the whole
            // constructor fail.
            var num = VersionPair.ReadFrom(input);
            if (num.GetMajor() < 2)
            {
                throw new Exception(ResourceStringTable.GetString(104919589));
            }

            // Flags stores start + 4, the point just past the 4-byte header where CreateItem later
            // positions the stream. For example, a record at 100 with length 20 stores 104, and
            // the next header is expected at 124.
            var type = (OpCode)num.GetMinor();
            var length = num.GetPreviousMajor();
            _entries.Add(new VersionedEntry
            {
                Flags = (uint)start + 4u,
                Payload = type,
                Version = length
            });
            // The loop ends on this computed start, not on the stream's Position.
            start += length + 4;
            input.SeekTo(length);
        }

        // Both lookups are created only after _entries is complete, because they index into it.
        _itemsByType = new LazyCache<OpCode, SequenceNode[]>(new Func<OpCode, SequenceNode[]>(GetByType));
        _items = new ItemList<SequenceNode>(_entries.Count, new Func<int, SequenceNode>(CreateItem));
    }

    public CodeBlock2? GetSource()
    {
        return _source;
    }

    public IBinaryStream GetStream()
    {
        return _stream;
    }

    public IReadOnlyList<VersionedEntry> GetEntries()
    {
        return _entries;
    }

    [IndexerName("Items")]
    public SequenceNode this[int index] => _items[index];
    /// <summary>
    /// Looks up records by kind through _itemsByType, which calls GetByType for that kind.
    /// </summary>
    [IndexerName("Items")]
    public SequenceNode[] this[OpCode type] => _itemsByType[type];

    /// <summary>
    /// Throws KeyNotFoundException when no record starts exactly at x.
    /// </summary>
    public SequenceNode GetItemByOffset(long x)
    {
        if (TryGetItemByOffset(x, out SequenceNode? item))
        {
            return item!;
        }
        throw new KeyNotFoundException();
    }

    /// <summary>
    /// Here x is a record's header offset and is matched against Flags, which equals start + 4; an
    /// offset inside a record finds nothing. For example, with Flags 4, 28 and 60, x = 24 searches
    /// for 28 and matches at the first middle index, 1.
    /// </summary>
    public bool TryGetItemByOffset(long x, out SequenceNode? item)
    {
        var num = -1;
        var num3 = (uint)x + 4u;
        var num4 = 0;
        var num5 = _entries.Count - 1;
        while (num4 <= num5)
        {
            var num2 = num4 + (num5 - num4) / 2;
            var offset = _entries[num2].Flags;
            if (offset == num3)
            {
                num = num2;
                break;
            }
            if (num3 < offset)
            {
                num5 = num2 - 1;
            }
            else
            {
                num4 = num2 + 1;
            }
        }

        if (num >= 0)
        {
            item = _items[num];
            return true;
        }
        item = null;
        return false;
    }

    /// <summary>
    /// Creates every record of the given kind and drops nulls, which CreateItem returns for kinds
    /// it has no reader for. An unmatched kind yields an empty array.
    /// </summary>
    private SequenceNode[] GetByType(OpCode type)
    {
        var list = new List<SequenceNode>();
        for (var i = 0; i < _entries.Count; i++)
        {
            if (_entries[i].Payload == type)
            {
                SequenceNode obj = _items[i];
                if (obj != null)
                {
                    list.Add(obj);
                }
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Reads the header for the index, then passes the stream and the record kind to the reader for
    /// that kind. Readers called with Version also receive the record length.
    /// </summary>
    private SequenceNode? CreateItem(int index) {
        var header = _entries[index];
        // Position has to be reset before every creation because records are made in any order on
        // the one shared stream.
        GetStream().Position = header.Flags;
        var type = header.Payload;
        switch (type)
        {
            case OpCode.S_END:
            case OpCode.S_INLINESITE_END:
                return BasicInstruction.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_OEM:
                return IdentifiedRecord.Read(GetStream(), this, index, header.Payload, header.Version);
            // Kinds that share a reader are told apart by the kind passed in as header.Payload.
            case OpCode.S_LPROC32:
            case OpCode.S_GPROC32:
            case OpCode.S_LPROC32_ID:
            case OpCode.S_GPROC32_ID:
            case OpCode.S_LPROC32_DPC:
            case OpCode.S_LPROC32_DPC_ID:
                return MemoryRegion3.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_PUB32:
                return PacketDescriptor.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_CONSTANT:
            case OpCode.S_MANCONSTANT:
                return ArrayItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_LDATA32:
            case OpCode.S_GDATA32:
            case OpCode.S_LMANDATA:
            case OpCode.S_GMANDATA:
                return LinkedEntry.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_PROCREF:
            case OpCode.S_LPROCREF:
                return ModuleRecord.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_TOKENREF:
                return ChunkRecord.FromRecord(GetStream(), this, index, header.Payload);
            case OpCode.S_UDT:
            case OpCode.S_COBOLUDT:
                return ExportEntry2.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_LTHREAD32:
            case OpCode.S_GTHREAD32:
                return EncodedInstruction.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_GMANPROC:
            case OpCode.S_LMANPROC:
                return ImageItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_BLOCK32:
                return RecordSnapshot.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_UNAMESPACE:
                return InstructionDefinition.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_MANSLOT:
                return RecordEntry.Read(GetStream(), this, index, header.Payload);
            case OpCode.S_ANNOTATION:
                return ResourceTable.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_ANNOTATIONREF:
                return FileHeader4.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_REGREL32:
                return TrainerInfo.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_OBJNAME:
                return TokenEntry.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_COMPILE2:
                return ExportDescriptor.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_COMPILE3:
                return MethodRecord.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_ENVBLOCK:
                return ScriptResult.ReadFrom(GetStream(), this, index, header.Payload);
            case OpCode.S_BUILDINFO:
                return DataItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_FRAMEPROC:
                return Header.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_LABEL32:
                return ItemRecord2.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_HEAPALLOCSITE:
                return KeyItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_CALLSITEINFO:
                return EntryRecord.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_FRAMECOOKIE:
                return CommandItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_THUNK32:
                return DataBlock.Read(GetStream(), this, index, header.Payload, header.Version);
            case OpCode.S_LOCAL:
                return InstructionTemplate.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_DEFRANGE_REGISTER:
                return LocalizedItemReader.Read(GetStream(), this, index, header.Payload, header.Version);
            case OpCode.S_DEFRANGE_REGISTER_REL:
                return SizeItemReader.Read(GetStream(), this, index, header.Payload, header.Version);
            case OpCode.S_DEFRANGE_SUBFIELD_REGISTER:
                return BinaryRecord.Read(GetStream(), this, index, header.Payload, header.Version);
            case OpCode.S_DEFRANGE_FRAMEPOINTER_REL:
                return OffsetItemReader.Read(GetStream(), this, index, header.Payload, header.Version);
            case OpCode.S_DEFRANGE_FRAMEPOINTER_REL_FULL_SCOPE:
                return OpcodeInstruction.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_CALLEES:
            case OpCode.S_CALLERS:
                return ParsedSection.Read(GetStream(), this, index, header.Payload, header.Version);
            case OpCode.S_FILESTATIC:
                return ParsedRecord.Read(GetStream(), this, index, header.Payload);
            case OpCode.S_TRAMPOLINE:
                return ObjectItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_SECTION:
                return GroupItemReader.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_COFFGROUP:
                return CodeRecord.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_EXPORT:
                return Token.Create(GetStream(), this, index, header.Payload);
            case OpCode.S_INLINESITE:
                return ShapeItemReader.Read(GetStream(), this, index, header.Payload, header.Version);
        }
        // Any kind without a case gives null, and GetByType skips such records.
        return null;
    }
}
