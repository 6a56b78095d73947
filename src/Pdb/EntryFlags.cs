using System;

/// <summary>
/// CodeView procedure flags (CV_PROCFLAGS, one byte). The first names are the ones the archive
/// entry views test; each stands for the CodeView bit in the same position.
/// </summary>
[Flags]
public enum EntryFlags : byte
{
    None = 0,
    Compressed = 0x01,
    Encrypted = 0x02,
    Hidden = 0x04,
    ReadOnly = 0x08,
    Directory = 0x10,
    System = 0x20,
    Archived = 0x40,
    Temporary = 0x80,

    NoFramePointer = Compressed,
    InterruptReturn = Encrypted,
    FarReturn = Hidden,
    NeverReturn = ReadOnly,
    NotReached = Directory,
    CustomCallingConvention = System,
    NoInline = Archived,
    OptimizedDebugInfo = Temporary,
}
