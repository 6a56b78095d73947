using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public sealed partial class ModuleImage : ReflectiveBinaryReader
{
    public IndexHeader header;
    public PageWindow[] blocks;
    public MemberNode[] sections;
    internal ModuleLocation[] relocations;
    public uint[] offsets;
    public MethodDefinition2[] entries;
    public ParameterRow[] entryFlags;
    public FieldRecord[] symbolRefs;
    private ValueSlot[] valueSlots;
    private ConstantValue[] functions;
    public PropertyRecord[] methodDefs;
    public MethodBodyRecord[] methodBodies;
    private StringEntry[] stringEntries;
    public FieldRange[] fieldRanges;
    private LinkEntry[] links;
    public SlotHandle[] eventRanges;
    public int[] startIndices;
    public int[] endIndices;
    public List<AttributeEntry> attributes;
    public Dictionary<uint, SortedDictionary<uint, uint>> offsetTable;
    public long maxOffset;
    public int[] ordinals;
    public EventRecord[] properties;
    public TileRange[] parameters;
    public ResourceLookup2[] genericParams;
    public ArchiveEntry[] constants;
    public int[] tokens;

    private readonly Dictionary<int, ValueSlot> _slotsByIndex;
    private readonly Dictionary<FieldRecord, ValueSlot> _slotsByField;
    private ConcurrentDictionary<int, string> _stringCache;
    private ConcurrentDictionary<PageWindow, MethodBodyRecord[]> _bodyCache;

    public static ModuleImage? Load(byte[] bytes, int[] headers)
    {
        // The first four bytes must equal the expected signature constant, or loading stops with a
        // FormatException.
        if (BitConverter.ToUInt32(bytes, 0) != 0xFAB11BAFu)
            throw new FormatException(ResourceStringTable.GetString(104909146));

        int version = BitConverter.ToInt32(bytes, 4);
        // Only format versions 24 through 29 inclusive are accepted; the message carries the
        // rejected number.
        if (version is < 24 or > 29)
        {
            throw new FormatException(ResourceStringTable.GetString(104908967) + version);
        }

        App.Logger.LogVerbose($"{ResourceStringTable.GetString(104909025)}{version}");

        // The header numbers are joined with a resource separator and parsed as an engine release,
        // which refines the file version.
        var c = ReleaseVersion.Parse(string.Join(ResourceStringTable.GetString(105045964), headers));
        float ver;
        // Checks run newest first, so the first matching IsAfter wins; for example a version 27
        // file from a release after 2020.2.4 becomes 27.1, and a version 24 file after 2020.1.11
        // becomes 24.4.
        if (version == 27)
        {
            if (c.IsAfter(2020, 2, 4))
                ver = 27.1f;
            else
                ver = version;
        }
        else if (version == 24)
        {
            if (c.IsAfter(2020, 1, 11))
                ver = 24.4f;
            else if (c.IsAfter(2020))
                ver = 24.3f;
            else if (c.IsAfter(2019, 4, 21))
                ver = 24.5f;
            else if (c.IsAfter(2019, 4, 15))
                ver = 24.4f;
            else if (c.IsAfter(2019, 3, 7))
                ver = 24.3f;
            else if (c.IsAfter(2019))
                ver = 24.2f;
            else if (c.IsAfter(2018, 4, 34))
                ver = 24.15f;
            else if (c.IsAfter(2018, 3))
                ver = 24.1f;
            else
                ver = version;
        }
        else
        {
            ver = version;
        }

        App.Logger.LogVerbose($"{ResourceStringTable.GetString(104908835)}{ver}");
        // The refined version is assigned before the constructor runs, so anything reading it
        // during construction sees the value for this file.
        SymbolLoader.Threshold = ver;
        return new ModuleImage(new MemoryStream(bytes));
    }

    private void BuildCodeDependencyGraph()
    {
        // Builds one sorted table per link kind 1 through 6, mapping each link key to its target.
        offsetTable = new Dictionary<uint, SortedDictionary<uint, uint>>();
        for (uint type = 1; type <= 6; type++)
            offsetTable[type] = new SortedDictionary<uint, uint>();

        foreach (var item in fieldRanges)
        {
            // Each field range owns a contiguous run of ChildCount links starting at ChildOffset.
            for (int i = 0; i < item.ChildCount; i++)
            {
                long idx = item.ChildOffset + i;
                var link = links[idx];

                var kind = GetLinkKind(link.Value);
                var target = GetLinkTarget(link.Value);

                // For example, a link value of 0x40000010 goes into table 2 with target 0x10; a
                // repeated key overwrites the earlier target.
                offsetTable[kind][link.Key] = target;
            }
        }

        // One past the largest key in any table, so a largest key of 41 gives 42.
        maxOffset = offsetTable.Max(p => p.Value.Max(q => q.Key)) + 1;
    }

    private uint GetLinkKind(uint value)
    {
        // The top three bits give the link kind, 0 through 7.
        return (value & 0xE0000000u) >> 29;
    }

    private uint GetLinkTarget(uint value)
    {
        // The low 29 bits give the link target.
        return value & 0x1FFFFFFFu;
    }

    public (int, int) GetRange(int index)
    {
        var field = symbolRefs[index];
        // Only fields whose type has attribute bit 0x100 set get a slot lookup; every other case
        // returns the (-1, -1) pair.
        if ((SymbolLoader.CurrentBinary.GetRecord(field.TypeIndex).GetPageIndex() & 0x100u) != 0)
        {
            var slot = ProcessExecute(index);
            if (slot == null)
                return (-1, -1);

            return (slot.Length, slot.TypeCode);
        }

        return (-1, -1);
    }

    public ConstantValue? FindFunction(int rva)
    {
        // Linear scan that returns the first function at that RVA, or null when none matches.
        return functions.FirstOrDefault(p => p.Rva == rva);
    }

    public int ResolveRva(int i)
    {
        return header.IndexStart + i;
    }

    public string GetName(int fnIdx)
    {
        // Names are read from the name area at NameStart plus the index and cached per index, so
        // each is read from the stream once.
        if (!_stringCache.ContainsKey(fnIdx))
            _stringCache[fnIdx] = base.ReadString(header.NameStart + fnIdx);

        return _stringCache[fnIdx];
    }

    public string ReadString(uint idx)
    {
        // The index selects a string entry, whose Offset is relative to StringStart and whose
        // Length is a byte count decoded as UTF-8.
        var entry = stringEntries[(int)idx];
        return Encoding.UTF8.GetString(ReadBytesAt(header.StringStart + entry.Offset, (int)entry.Length));
    }
}
