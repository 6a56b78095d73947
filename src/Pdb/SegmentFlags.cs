using System;

/// <summary>
/// The packed word of a C13 line entry: bits 0-23 the line number, bits 24-30 the delta to the
/// end line, bit 31 (Special) set when the line is a statement.
/// </summary>
[Flags]
public enum SegmentFlags : uint
{
    None = 0,
    Special = 0x80000000,
}
