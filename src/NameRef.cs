/*
 * Holds a name with an offset and a length, built directly or read from a stream. Equality and
 * hashing use only the name, so two refs with the same name but different offsets compare equal
 * and map to the same dictionary key.
 */
using System;

public readonly struct NameRef : IEquatable<NameRef>
{
    private readonly string name;
    private readonly uint offset;
    private readonly uint length;

    public NameRef(string name, uint offset, uint length)
    {
        this.name = name;
        this.offset = offset;
        this.length = length;
    }

    /// <summary>
    /// Reads in this order: a 32-bit value that is discarded, a name parsed by NameReader, then the
    /// offset and the length as 32-bit values.
    /// </summary>
    internal NameRef(System.IO.Stream stream)
    {
        StreamExtensions.ReadUInt32(stream);
        var pName = new NameReader(stream);
        this.name = pName.ToString();
        this.offset = StreamExtensions.ReadUInt32(stream);
        this.length = StreamExtensions.ReadUInt32(stream);
    }

    public string GetName()
    {
        return name;
    }

    public uint GetOffset()
    {
        return offset;
    }

    public uint GetLength()
    {
        return length;
    }

    /// <summary>
    /// Compares the names with ordinal string equality and ignores offset and length.
    /// </summary>
    public static bool operator == (NameRef left, NameRef right)
    {
        return left.GetName() == right.GetName();
    }

    public static bool operator !=(NameRef left, NameRef right)
    {
        return left.GetName() != right.GetName();
    }

    public override bool Equals(object? obj)
    {
        if (obj is NameRef entry)
        {
            return entry == this;
        }

        return false;
    }

    /// <summary>
    /// The hash comes from the name alone, which keeps it consistent with the name-only equality.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(this.GetName());
    }

    public bool Equals(NameRef other)
    {
        return other == this;
    }
}
