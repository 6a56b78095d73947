using System;

/// <summary>
/// Per-call switches of IntegerFormatter: a minus sign before the number, zero padding to the
/// full width of the value's type, and the plain digit for hexadecimal values 0 to 9.
/// </summary>
[Flags]
internal enum NumberFormatterOptions
{
    None = 0,
    MinusSign = 1,
    LeadingZeros = 2,
    CompactSmallValues = 4,
}
