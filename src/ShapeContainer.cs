/*
 * Keeps one EditSession per Fragment and runs each refresh through Update. Update can clear and
 * re-run layouts: the container's own layout element, or the saved snapshot colours when it has
 * none, then each added layer in ascending ZIndex. It then commits the chosen sessions and sends
 * their colours to NativeBridge2 as a packed NativeRect array. ReadColors fills the same kind of
 * array with ids only, lets the bridge fill it, and turns it back into the colour map that Reload
 * and SaveSnapshot use. The session map, layer list and snapshot are the state these calls share,
 * and every event raiser swallows subscriber exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using App;

public abstract partial class ShapeContainer : ContainerBase, Layer, IItemSource2<Layer>, IEnumerable<EditSession>
{
    public ContainerLayout GetLayout() { return layout; }
    public RectangleF GetBounds() { return bounds; }
    protected void SetBounds(RectangleF value) => bounds = value;
    protected Dictionary<Fragment, EditSession> GetSessions() => sessions;

    public IEnumerable<EditSession> GetSessionList() {
        return (new ReadOnlyCollection<EditSession>(GetSessions().Values.ToList())); }
    protected LinkedList<Layer> GetLayers() => layers;
    public ILayoutElement GetLayoutElement() { return layoutElement; }

    public void SetLayoutElement(ILayoutElement element) => layoutElement = element;

    /// <summary>
    /// Static, so elapsed time is measured from the last tick of any container, not just this one.
    /// </summary>
    private static DateTime lastTick = DateTime.Now;

    /// <summary>
    /// Stays null until SaveSnapshot runs; ApplyColors treats null as nothing to apply.
    /// </summary>
    private Dictionary<Fragment, ArgbColor> snapshot;
    private readonly ContainerLayout layout;
    private RectangleF bounds;
    private readonly Dictionary<Fragment, EditSession> sessions = new Dictionary<Fragment, EditSession>();
    private readonly LinkedList<Layer> layers = new LinkedList<Layer>();
    private ILayoutElement layoutElement;
    private int zIndex;

    protected ShapeContainer(ContainerLayout layout)
    {
        this.layout = layout;
    }

    public int ZIndex
    {
        get { return this.zIndex; }
        set { this.zIndex = value; }
    }

    public EditSession this[Fragment fragment]
    {
        get
        {
            if (!GetSessions().TryGetValue(fragment, out var session))
                return (null);
            return session;
        }
    }

    /// <summary>
    /// Returns the first match in dictionary order, so where bounds overlap, only one of the
    /// sessions is found.
    /// </summary>
    public EditSession this[PointF point] => GetSessions().Values.FirstOrDefault(session => session.GetBounds().Contains(point));

    /// <summary>
    /// A session is included when its overlap ratio with the area is at least the threshold, which
    /// is one half by default.
    /// </summary>
    public IEnumerable<EditSession> this[RectangleF area, float threshold = 0.5F] => GetSessions().Values.Where(session => RectangleExtensions.OverlapRatio(session.GetBounds(), area) >= threshold);


    #region events

    public event ErrorEventHandler Error;

    public event TimingEventHandler Ticked;

    public event RefreshedEventHandler Refreshed;

    public event ItemsPlacedEventHandler ItemsPlaced;

    public event ItemsCommittedEventHandler ItemsCommitted;
    #endregion

    public virtual void ReadRegions()
    {
        // Bounds become the union of all session bounds, and the snapshot is read right after so
        // Update has colours to fall back on.
        this.SetBounds(RectangleExtensions.Union(this.Select(session => session.GetBounds())));
        this.SaveSnapshot();
    }

    protected EditSession CreateSession(Fragment fragment, RectangleF area)
    {
        // A duplicate fragment returns null and keeps the existing session.
        if (this.GetSessions().ContainsKey(fragment))
            return (null);
        var session = new EditSession(this, fragment, area);
        this.GetSessions().Add(fragment, session);
        return (session);
    }

    internal void ResetAll()
    {
        foreach (var session in this.GetSessions().Values)
            session.Reset();
    }

    public void Update(bool all = false, bool skipLayout = false)
    {
        this.OnTick();
        // With skipLayout set, as Reload and RestoreSnapshot do, layers are left as they are and
        // only the commit and push run.
        if (!skipLayout)
        {
            foreach (var layer in this.GetLayers())
                layer.Tick();

            if (this.GetLayoutElement() != null)
                this.ApplyLayout(this);
            else
                this.ApplyColors(snapshot);
            // Ascending ZIndex means higher layers apply their edits last.
            foreach (var layer in this.GetLayers().OrderBy(item => item.ZIndex))
                this.ApplyLayout(layer);
        }
        this.OnBeforeCommit();
        // Materialized with ToList so the set of states is fixed before Commit runs on each
        // session; all=true includes clean sessions too.
        var states = (all ? this.GetSessions() : this.GetSessions().Where(entry => entry.Value.IsDirty()))
        .Select(entry => new ItemState(entry.Key, entry.Value.GetCurrent())).ToList();
        foreach (var state in states)
            this.GetSessions()[state.GetFragment()].Commit();
        this.PushStates(states);
        this.OnRefreshed();
    }

    protected virtual void OnBeforeCommit()
    {
    }

    protected virtual void ApplyLayout(Layer layer)
    {
        if (layer == null)
            return;
        var items = layer.GetEditSessions().ToList();
        var element = layer.GetLayoutElement();
        if (element == null)
            return;
        try
        {
            switch (element.GetMode())
            {
                case LayoutMode.Relative:
                    // Relative mode shifts the items so their union starts at the origin. For
                    // example, a union at (10,20) gives offsets (-10,-20), and an item at (15,25)
                    // is arranged at (5,5).
                    var area = RectangleExtensions.Union(items.Select(item => item.GetBounds()));
                    var (offsetX, offsetY) = (-area.X, -area.Y);
                    area.X = area.Y = 0;
                    element.ArrangeItems(area, items.Select(
                        item => new ElementLayout(item.Id, RectangleExtensions.OffsetBy(item.GetBounds(), offsetX, offsetY))));
                    break;
                case LayoutMode.Absolute:
                    // Absolute mode arranges items in container coordinates within the container's
                    // bounds.
                    element.ArrangeItems(this.GetBounds(),
                        items.Select(item => new ElementLayout(item.Id, item.GetBounds())));
                    break;
                default:
                    throw new ArgumentException();
            }

            element.Tick();
            element.Invalidate();
            // A cell key that names no session makes the indexer return null; that exception, like
            // any other here, goes to OnError instead of stopping Update.
            foreach (var cell in element.GetCellMap())
                this[cell.Key.Element()].ApplyEdit(cell.Value);
        }
        catch (Exception ex) { this.OnError(ex); }
    }

    private void PushStates(ICollection<ItemState> states)
    {
        // Transparent states are dropped before both events and the native call.
        states = (states.Where(state => state.GetColor() != ArgbColor.Transparent()).ToList());

        this.OnItemsPlaced(states);

        if (states.Count != 0)
        {
            var size =
                Marshal.SizeOf(typeof(
                    NativeRect));
            // One NativeRect slot per state, written one after another by advancing the cursor by
            // the struct size.
            var buffer = Marshal.AllocHGlobal(size * states.Count);
            var cursor = new System.IntPtr(buffer.ToInt64());
            foreach (var state in states)
            {
                Marshal.StructureToPtr(new NativeRect
                {
                    Left = (int)state.GetFragment(),
                    Top = state.GetColor().GetRed(),
                    Right = state.GetColor().GetGreen(),
                    Bottom = state.GetColor().GetBlue()
                }, cursor, false);
                cursor = new System.IntPtr(cursor.ToInt64() + size);
            }

            NativeBridge2.TestBit(states.Count, buffer);
            Marshal.FreeHGlobal(buffer);
        }

        // Raised even when no state survived the filter.
        this.OnItemsCommitted(states);
    }

    public void Reload()
    {
        var colors = this.ReadColors();
        this.ApplyColors(colors);
        // Commits every session without re-running layouts, so all loaded colours are pushed back.
        this.Update(true, true);
    }

    public void SaveSnapshot()
    {
        snapshot = this.ReadColors();
    }

    public void RestoreSnapshot()
    {
        this.ApplyColors(snapshot);
        this.Update(true, true);
    }

    private void ApplyColors(Dictionary<Fragment, ArgbColor> colors)
    {
        if (colors == null)
            return;
        foreach (var entry in colors)
            this.GetSessions()[entry.Key].ApplyEdit(entry.Value);
    }

    private Dictionary<Fragment, ArgbColor> ReadColors()
    {
        var size = Marshal.SizeOf(typeof(
            NativeRect));
        // Each slot carries only the session id in Left; the bridge call is expected to fill the
        // colour fields in place.
        var buffer = Marshal.AllocHGlobal(size * this.GetSessions().Count);
        NativeRect entry;
        var cursor = new System.IntPtr(buffer.ToInt64());
        foreach (var pair in this.GetSessions())
        {
            Marshal.StructureToPtr(new NativeRect
            {
                Left = (int)pair.Value.Id,
            }, cursor, false);
            cursor = new System.IntPtr(cursor.ToInt64() + size);
        }

        NativeBridge2.SetBit(this.GetSessions().Count, buffer);
        var reader = buffer;
        var colors =
            new Dictionary<Fragment, ArgbColor>();
        int index;
        // Reads back as many slots as were written. A repeated Left value would make
        // Dictionary.Add throw.
        for (index = 0; index < this.GetSessions().Count; index++)
        {
            entry = (NativeRect)Marshal.PtrToStructure(reader,
                typeof(NativeRect));
            colors.Add((Fragment)entry.Left,
                new ArgbColor((byte)entry.Top, (byte)entry.Right,
                    (byte)entry.Bottom));
            reader = new System.IntPtr(reader.ToInt64() + size);
        }

        Marshal.FreeHGlobal(buffer);
        return (colors);
    }

    public bool AddLayer(Layer layer)
    {
        // The layer list itself is the lock object for adding and removing.
        lock (this.GetLayers())
        {
            // Null and already-present layers are refused with false.
            if (layer == null || this.GetLayers().Contains(layer))
                return (false);
            GetLayers().AddLast(layer);
            return true;
        }
    }

    public bool RemoveLayer(Layer layer)
    {
        lock (this.GetLayers())
        {
            if (layer == null)
                return (false);
            var node = this.GetLayers().Find(layer);
            if (node == null)
                return (false);
            this.GetLayers().Remove(node);
            return true;
        }
    }

    public IEnumerable<EditSession> GetEditSessions() => (this.GetSessionList());

    public IList<ComponentBase<Layer>> GetComponents() => (null);

    public void Tick()
    {
        throw (new NotSupportedException(ResourceStringTable.GetString(105042676)));
    }

    public void AddComponent(ComponentBase<Layer> component)
    {
        throw (new NotSupportedException(ResourceStringTable.GetString(105042676)));
    }

    public void RemoveComponent(ComponentBase<Layer> component)
    {
        throw (new NotSupportedException(ResourceStringTable.GetString(105042676)));
    }

    protected virtual void OnError(Exception exception)
    {
        try
        {
            // Subscriber exceptions are swallowed so a faulty handler cannot break Update.
            Error?.Invoke((this), new ErrorEventArgs(exception));
        }
        catch
        {
        }
    }

    protected virtual void OnTick()
    {
        long previous;
        try
        {
            previous = lastTick.Ticks;
            lastTick = DateTime.Now;
            // Ticks are 100 ns units, so dividing by 1E+07 gives seconds; for example, 5,000,000
            // ticks reports 0.5.
            Ticked?.Invoke((this), new ValueChangedEventArgs((DateTime.Now.Ticks - previous) / (1E+07F)));
        }
        catch
        {
        }
    }

    protected virtual void OnRefreshed()
    {
        try
        {
            Refreshed?.Invoke((this), new RefreshedEventArgs());
        }
        catch
        {
        }
    }

    protected virtual void OnItemsPlaced(ICollection<ItemState> states)
    {
        try
        {
            ItemsPlaced?.Invoke((this), new ItemsPlacedEventArgs(states));
        }
        catch
        {
        }
    }

    protected virtual void OnItemsCommitted(IEnumerable<ItemState> states)
    {
        try
        {
            ItemsCommitted?.Invoke((this), new ItemsEventArgs(states));
        }
        catch
        {
        }
    }

    /// <summary>
    /// Enumerates session values in dictionary order, the same order the point indexer searches.
    /// </summary>
    public IEnumerator<EditSession> GetEnumerator() => ((IEnumerator<EditSession>)this.GetSessions().Values.GetEnumerator());

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => ((IEnumerator<EditSession>)this.GetEnumerator());
}
