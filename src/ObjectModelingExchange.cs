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

internal sealed class BreakpointEntry : ViewModelBase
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
            OnPropertyChanged(ResourceStringTable.GetString(105000274));
        });
    }

    public void RecordHit(NativeMethods2.ContextState ctx)
    {
        // A thread already in Results only has its hit counter bumped instead of getting a second
        // row. The lookup here, on the debugger thread, and the Add on the UI thread share a lock.
        InstructionHolder existing;
        lock (Results) existing = Results.FirstOrDefault(p => p.Registers.Id == ctx.Id);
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
                lock (Results) Results.Add(results);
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
        TraceResult existing;
        lock (Results) existing = (TraceResult)Results.FirstOrDefault(p => p.Registers.Id == context.Id);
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
                lock (Results) Results.Add(existing);
                _originatingThreadIds.TryRemove(context.Id, out _);
            }));
        }
    }

    /// <summary>
    /// Same steps as RecordTrace, with the same pending-id guard against duplicate rows per thread.
    /// </summary>
    public void RecordStep(NativeMethods2.ContextState context)
    {
        TraceResult existing;
        lock (Results) existing = (TraceResult)Results.FirstOrDefault(p => p.Registers.Id == context.Id);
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
                lock (Results) Results.Add(existing);
                _originatingThreadIds.TryRemove(context.Id, out _);
            }));
        }
    }

    private void NotifyPropertyChanged()
    {
        OnPropertyChanged(ResourceStringTable.GetString(105000259));
    }
}
