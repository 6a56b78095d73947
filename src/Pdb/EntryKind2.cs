using System;

/// <summary>
/// COFF section characteristics (IMAGE_SCN_*), as S_COFFGROUP and S_SECTION records carry them.
/// </summary>
[Flags]
public enum EntryKind2 : uint
{
    None = 0,
    NoPad = 0x00000008,
    Code = 0x00000020,
    InitializedData = 0x00000040,
    UninitializedData = 0x00000080,
    LinkInfo = 0x00000200,
    LinkRemove = 0x00000800,
    LinkComdat = 0x00001000,
    GlobalPointerRelative = 0x00008000,
    ExtendedRelocations = 0x01000000,
    Discardable = 0x02000000,
    NotCached = 0x04000000,
    NotPaged = 0x08000000,
    Shared = 0x10000000,
    Execute = 0x20000000,
    Read = 0x40000000,
    Write = 0x80000000,
}
