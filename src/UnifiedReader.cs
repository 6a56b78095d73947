/*
 * Wraps one loaded module entry and one fixed container header. ArchiveEntry2 reads each value
 * through its header region and resolves the module item, address and name through the shared
 * entry cache and its session. ArchiveHeader is filled by ReadFrom in one fixed field order.
 * Validate should run before the size helpers are relied on, because it guarantees a nonzero,
 * power-of-two block size.
 */
using System;
using System.Linq;

/// <summary>
/// Read-only view over a header region; every getter re-reads the region rather than caching
/// values.
/// </summary>
public sealed class ArchiveEntry2
{
    private readonly ElementCache _entries;
    private readonly MemoryRegion3 _header;

    internal ArchiveEntry2(ElementCache entries, MemoryRegion3 header)
    {
        _entries = entries;
        _header = header;
    }

    public ElementCache GetEntries()
    {
        return _entries;
    }

    public MemoryRegion3 GetHeader()
    {
        return _header;
    }

    public uint GetDataOffset()
    {
        return GetHeader().GetAddress();
    }

    public uint GetDataLength()
    {
        return GetHeader().GetLength();
    }

    public uint GetChecksum()
    {
        return GetHeader().GetFlags();
    }

    public uint GetSegmentCount()
    {
        return GetHeader().GetTimestamp();
    }

    public uint GetCreatedStamp()
    {
        return GetHeader().GetChecksum();
    }

    public uint GetModifiedStamp()
    {
        return GetHeader().GetVersion();
    }

    /// <summary>
    /// Uses the index that the region returns as the key into the shared entry cache.
    /// </summary>
    public ModuleExport GetItem()
    {
        var entries = GetEntries();
        return entries[GetHeader().GetHeader()];
    }

    public uint GetUnpackedSize()
    {
        return GetHeader().GetCount();
    }

    public ushort GetVersion()
    {
        return GetHeader().GetKind();
    }

    public EntryFlags GetFlags()
    {
        return GetHeader().GetPayload();
    }

    public string Name
    {
        get
        {
            return GetHeader().Parent.GetText();
        }
    }

    /// <summary>
    /// Passes the version and unpacked size to the session with a false flag; the resulting address
    /// depends on the session's state at call time.
    /// </summary>
    public ulong ComputeHash()
    {
        var session = GetEntries().GetSession();
        var version = GetVersion();
        return session.ResolveAddress(version, GetUnpackedSize(), false);
    }

    /// <summary>
    /// Each flag test masks the header payload with one bit, so several of these can be true at
    /// once.
    /// </summary>
    public bool IsCompressed()
    {
        return (GetFlags() & EntryFlags.Compressed) != 0;
    }

    public bool IsEncrypted()
    {
        return (GetFlags() & EntryFlags.Encrypted) != 0;
    }

    public bool IsHidden()
    {
        return (GetFlags() & EntryFlags.Hidden) != 0;
    }

    public bool IsReadOnly()
    {
        return (GetFlags() & EntryFlags.ReadOnly) != 0;
    }

    public bool IsDirectory()
    {
        return (GetFlags() & EntryFlags.Directory) != 0;
    }

    public bool IsSystem()
    {
        return (GetFlags() & EntryFlags.System) != 0;
    }

    public bool IsArchived()
    {
        return (GetFlags() & EntryFlags.Archived) != 0;
    }

    public bool IsTemporary()
    {
        return (GetFlags() & EntryFlags.Temporary) != 0;
    }

    /// <summary>
    /// Formats the same text that Name returns, so both reflect the parent's current value.
    /// </summary>
    public string FormatName(NameFormat format)
    {
        return NameFormatter.Format(Name, format);
    }
}
