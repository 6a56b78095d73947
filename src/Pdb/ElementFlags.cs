using System;

/// <summary>
/// Modifiers on a type (CV_modifier_t of LF_MODIFIER, and the matching LF_POINTER bits): Locked is
/// const, Hidden volatile, Deleted unaligned.
/// </summary>
[Flags]
public enum ElementFlags : ushort
{
    None = 0,
    Locked = 0x0001,
    Hidden = 0x0002,
    Deleted = 0x0004,
}
