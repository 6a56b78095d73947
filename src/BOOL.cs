/*
 * Wraps an int so that a true/false value takes exactly four bytes in native layouts, and converts
 * implicitly to and from bool.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Defines a Windows BOOL value, which is treated as a 4-byte true/false value in Windows APIs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct BOOL : IEquatable<BOOL>
{
    private readonly int _value;

    public BOOL(bool value) =>
        _value = value ? 1 : 0;

    /// <summary>
    /// Compares the raw ints, so two values that both read as true, such as 1 and 2, are not equal
    /// here.
    /// </summary>
    public bool Equals(BOOL other) =>
        _value == other._value;

    public override bool Equals(object value) =>
        value is BOOL other && Equals(other);

    public override int GetHashCode() =>
        _value;

    public static bool operator ==(BOOL left, BOOL right) =>
        left.Equals(right);

    public static bool operator !=(BOOL left, BOOL right) =>
        !left.Equals(right);

    /// <summary>
    /// Any nonzero int reads as true.
    /// </summary>
    public static implicit operator bool(BOOL value) =>
        value._value != 0;

    public static implicit operator BOOL(bool value) =>
        new BOOL(value);

    public override string ToString() =>
        $"{_value != 0}";
}
