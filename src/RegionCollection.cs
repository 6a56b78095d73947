/*
 * Wraps a shape container for a context and exposes edit sessions by fragment. It loads regions
 * from native memory before letting the base container finish reading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using App;

public sealed class RegionCollection : ShapeContainer
{
    private readonly Context owner;

    internal RegionCollection(Context context) : base(context)
    {
        owner = context;
    }

    public Context GetOwner()
    {
        return owner;
    }

    public EditSession this[Fragment fragment]
    {
        get
        {
            // Returns null instead of throwing when the fragment has no session.
            Dictionary<Fragment, EditSession> sessions = GetSessions();
            if (sessions.TryGetValue(fragment, out EditSession session))
                return session;
            return null;
        }
    }

    public override void ReadRegions()
    {
        // The current native handle points at a count and a pointer to a contiguous array of
        // RegionRecord structures. Each structure is copied out and added with its transform, and
        // the pointer then advances by the marshaled record size.
        var pair = (PointerPairRecord)Marshal.PtrToStructure(NativeBridge2.GetCurrentHandle(), typeof(PointerPairRecord));
        int recordSize = Marshal.SizeOf(typeof(TransformBounds));
        nint pointer = pair.Pointer;
        for (int i = 0; i < pair.Count; i++)
        {
            var region = (TransformBounds)Marshal.PtrToStructure(pointer, typeof(TransformBounds));
            CreateSession(region.Transform, new RectangleF((float)region.MinY, (float)region.MinX, (float)region.MaxY, (float)region.MaxX));
            pointer = new IntPtr(pointer.ToInt64() + recordSize);
        }
        // Base processing runs only after all native regions have been added.
        base.ReadRegions();
    }
}
