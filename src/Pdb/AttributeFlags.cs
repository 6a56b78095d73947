using System;

/// <summary>
/// CodeView type properties (CV_prop_t). Bits 11-12 hold the HFA kind and bits 14-15 the MoCOM
/// kind; ControlBlock decodes those two fields.
/// </summary>
[Flags]
public enum AttributeFlags : ushort
{
    None = 0,
    Packed = 0x0001,
    Constructor = 0x0002,
    OverloadedOperators = 0x0004,
    Bit8 = 0x0008,
    ContainsNested = 0x0010,
    OverloadedAssignment = 0x0020,
    OverloadedCasting = 0x0040,
    Bit128 = 0x0080,
    Scoped = 0x0100,
    Bit512 = 0x0200,
    Sealed = 0x0400,
    Intrinsic = 0x2000,

    // The names NodeTreeView's flag queries use, on the CV_prop_t bits in order.
    Public = Packed,
    Visible = Constructor,
    ReadOnly = OverloadedOperators,
    Static = ContainsNested,
    Abstract = OverloadedAssignment,
}
