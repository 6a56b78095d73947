/*
 * IdKey wraps a Register2 handle that RegisterTable.IsGroupK accepts and throws ArgumentException
 * for any other handle at construction. It converts back to Register2 implicitly, compares and
 * hashes by the handle alone, and is hidden from editor completion.
 */
using System;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct IdKey : IEquatable<IdKey>
{
    public readonly Register2 Handle;
    internal IdKey(Register2 handle)
    {
        if (!RegisterTable.IsGroupK(handle)) throw new ArgumentException($"Invalid class PropertyId: {handle}", nameof(handle));
        this.Handle = handle;
    }
    public static implicit operator Register2(IdKey id) => id.Handle;
    public bool Equals(IdKey other) => Handle == other.Handle;
    public override int GetHashCode() => (int)Handle;
#pragma warning disable IDE0060 // Remove unused parameter
    public override bool Equals(object obj) => obj is IdKey id && Equals(id);
    public static bool operator ==(IdKey a, IdKey b) => a.Equals(b);
    public static bool operator !=(IdKey a, IdKey b) => !a.Equals(b);
#pragma warning restore IDE0060 // Remove unused parameter
}
