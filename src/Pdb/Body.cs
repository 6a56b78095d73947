using System;

/// <summary>
/// CodeView type modifier (CV_modifier_t) of an LF_MODIFIER record.
/// </summary>
[Flags]
public enum Body : ushort
{
    None = 0,
    Const = 0x0001,
    Volatile = 0x0002,
    Unaligned = 0x0004,
}
