/*
 * The compiler's nullable markers under the names the files give them: Marker and Bytes mark the
 * nullability of a type or member, Flag and ByteTag the default of its members. Each keeps its flag
 * byte and does nothing else.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
public sealed class MarkerAttribute : Attribute
{
    public readonly byte Value;

    public MarkerAttribute(byte value)
    {
        Value = value;
    }
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
public sealed class FlagAttribute : Attribute
{
    public readonly byte Value;

    public FlagAttribute(byte value)
    {
        Value = value;
    }
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
public sealed class BytesAttribute : Attribute
{
    public readonly byte Value;

    public BytesAttribute(byte value)
    {
        Value = value;
    }
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
public sealed class ByteTagAttribute : Attribute
{
    public readonly byte Value;

    public ByteTagAttribute(byte value)
    {
        Value = value;
    }
}
