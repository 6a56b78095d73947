/*
 * Tracks memory breakpoints and the threads that hit them, and loads a compiled metadata image
 * whose format version is refined from the engine version. A breakpoint entry takes hits, traces
 * and single steps from a debugger callback thread. It groups them by thread id into result
 * objects and adds new results to its collection through the UI dispatcher, so bound views update
 * on the UI thread. The module image checks the file signature and version before constructing
 * itself, stores the refined version in SymbolLoader.Threshold, and then serves names, strings,
 * functions and link tables from the parsed arrays.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

public sealed class BreakpointEntry : Base2
{
    /// <summary>
    /// Backing value for HitCount; only the setter changes it so that the change notification stays
    /// in step.
    /// </summary>
    private uint _hitCount;
    /// <summary>
    /// Latches after the first SetContext so only the first captured thread context is kept.
    /// </summary>
    private bool _hasDataPopulated;
    /// <summary>
    /// Used as a concurrent set of thread ids whose result is still queued for the dispatcher; the
    /// byte value is never read.
    /// </summary>
    private readonly ConcurrentDictionary<ulong, byte> _originatingThreadIds = new ConcurrentDictionary<ulong, byte>();

    [Browsable(false)]
    public long elapsedTicks;
    [Browsable(false)]
    public int priority;
    [Browsable(false)]
    public int flags;

    public long VEHInjectionLocation { get; set; }
    public long Address { get; }
    public BreakpointAccess Size { get; }
    public ActionInfo Action { get; }
    public BreakpointKind Type { get; }
    [ReadOnly(true)]
    public bool MarkForDeletion { get; internal set; }
    [Browsable(false)]
    public bool IsActive { get; internal set; }

    [ReadOnly(false)]
    public bool OneTimeOnly { get; internal set; }
    [ReadOnly(true)]
    [DisplayName("Hits")]
    public uint HitCount
    {
        get => _hitCount;
        set
        {
            // Equal values return early so an unchanged count posts no notification.
            if (value == _hitCount)
                return;

            _hitCount = value;
            // The notification is posted asynchronously to the UI thread; with no running
            // Application nothing is posted.
            Application.Current?.Dispatcher?.BeginInvoke((System.Action)NotifyPropertyChanged);
        }
    }

    [ReadOnly(true)]
    [DisplayName("Condition")]
    public OperandLocation? Condition { get; set; }
    [Category("Context")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ArchitectureInfo Context { get; private set; }

    public ObservableCollection<InstructionHolder> Results { get; internal set; } = new ObservableCollection<InstructionHolder>();

    public BreakpointEntry(long address, BreakpointAccess by, BreakpointKind type, ActionInfo action)
    {
        Address = address;
        Size = by;
        Action = action;
        Type = type;
    }

    public void SetContext(NativeMethods2.ContextState thread)
    {
        // Later calls are ignored, so Context always reflects the first thread that reached this
        // entry.
        if (_hasDataPopulated)
            return;

        Context = new ArchitectureInfo(thread);
        _hasDataPopulated = true;

        Application.Current.Dispatcher?.BeginInvoke(() =>
        {
            NotifyPropertyChanged(ResourceStringTable.GetString(105000274));
        });
    }

    public void RecordHit(NativeMethods2.ContextState ctx)
    {
        // A thread already in Results only has its hit counter bumped instead of getting a second
        // row.
        var existing = Results.FirstOrDefault(p => p.Registers.Id == ctx.Id);
        if (existing != null)
        {
            existing.Hits++;
            return;
        }

        // Between TryAdd here and the dispatcher's Add, the thread is not yet in Results, so a
        // repeat hit in that window is dropped rather than creating a duplicate.
        if (!_originatingThreadIds.ContainsKey(ctx.Id))
        {
            _originatingThreadIds.TryAdd(ctx.Id, 0);

            var handle = AddressResolver.GetThreadHandle((long)ctx.Id);

            var results = new InstructionHolder(ctx, (ulong)handle);

            // Population runs on the calling thread, so only the finished object is handed to the
            // UI.
            results.Populate();

            Application.Current.Dispatcher?.BeginInvoke((System.Action)(() =>
            {
                Results.Add(results);
                // The pending mark is cleared only after the Add, so the FirstOrDefault lookup
                // takes over from then on.
                _originatingThreadIds.TryRemove(ctx.Id, out _);
            }));
        }
    }

    /// <summary>
    /// Same flow as RecordHit, except the result is a TraceResult and the first step is recorded
    /// before it is shown.
    /// </summary>
    public void RecordTrace(NativeMethods2.ContextState context)
    {
        var existing = (TraceResult)Results.FirstOrDefault(p => p.Registers.Id == context.Id);
        if (existing != null)
        {
            existing.AddSingleStep(context);
            return;
        }

        if (!_originatingThreadIds.ContainsKey(context.Id))
        {
            _originatingThreadIds.TryAdd(context.Id, 0);
            existing = new TraceResult(context, context.Id);
            existing.Populate();
            existing.AddSingleStep(context);

            Application.Current.Dispatcher?.BeginInvoke((System.Action)(() =>
            {
                Results.Add(existing);
                _originatingThreadIds.TryRemove(context.Id, out _);
            }));
        }
    }

    /// <summary>
    /// Same steps as RecordTrace, with the same pending-id guard against duplicate rows per thread.
    /// </summary>
    public void RecordStep(NativeMethods2.ContextState context)
    {
        var existing = (TraceResult)Results.FirstOrDefault(p => p.Registers.Id == context.Id);
        if (existing != null)
        {
            existing.AddSingleStep(context);
            return;
        }

        if (!_originatingThreadIds.ContainsKey(context.Id))
        {
            _originatingThreadIds.TryAdd(context.Id, 0);

            existing = new TraceResult(context, context.Id);
            existing.Populate();
            existing.AddSingleStep(context);

            Application.Current.Dispatcher?.BeginInvoke((System.Action)(() =>
            {
                Results.Add(existing);
                _originatingThreadIds.TryRemove(context.Id, out _);
            }));
        }
    }

    private void NotifyPropertyChanged()
    {
        NotifyPropertyChanged(ResourceStringTable.GetString(105000259));
    }
}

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
        if ((SymbolLoader.CurrentBinary.GetTypeAt(field.TypeIndex).GetAttributes() & 0x100u) != 0)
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
