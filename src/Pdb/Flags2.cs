using System;

/// <summary>
/// Flags of a C13 line-number subsection: Extended means each line entry has column data.
/// </summary>
[Flags]
public enum Flags2 : ushort
{
    None = 0,
    Extended = 0x0001,
}
