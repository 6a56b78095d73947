/*
 * Wraps a Register2 value in a read-only struct that can only be built from a register that
 * RegisterTable.IsRexPrefixed accepts. The struct converts implicitly back to the register, and
 * equality and hashing use only that register.
 */
using System;

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
public readonly struct Handle : System.IEquatable<Handle>
{
    public readonly Register2 Value;

    /// <summary>
    /// Any register the check rejects raises ArgumentException, and the message includes the
    /// rejected value, so a Handle built here always holds an accepted register.
    /// </summary>
    internal Handle(Register2 value)
    {
        if (!RegisterTable.IsRexPrefixed(value))
        {
            throw new System.ArgumentException(
                $"{ResourceStringTable.GetString(105054719)}{value}{ResourceStringTable.GetString(105055160)}",
                ResourceStringTable.GetString(105055207));
        }
        Value = value;
    }
    public static implicit operator Register2(Handle @this) => @this.Value;
    public bool Equals(Handle other) => Value == other.Value;
    /// <summary>
    /// The hash is the register's numeric value, which stays consistent with Equals comparing only
    /// Value.
    /// </summary>
    public override int GetHashCode() => (int)Value;
    public override bool Equals(object? obj) => obj is Handle enm && Equals(enm);
    public static bool operator ==(Handle a, Handle b) => a.Equals(b);
    public static bool operator !=(Handle a, Handle b) => !a.Equals(b);
}
