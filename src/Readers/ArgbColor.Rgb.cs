using System;

/// <summary>
/// The opaque and copy constructors, the transparent colour and comparison by channel.
/// </summary>
public sealed partial class ArgbColor : IEquatable<ArgbColor>
{
    public ArgbColor(byte r, byte g, byte b)
        : this(255, r, g, b)
    {
    }

    public ArgbColor(ArgbColor color)
        : this(color.alpha, color.red, color.green, color.blue)
    {
    }

    public static ArgbColor Transparent() => new ArgbColor(0, 0, 0, 0);

    public bool Equals(ArgbColor other) => other is not null && alpha == other.alpha && red == other.red && green == other.green && blue == other.blue;

    public override bool Equals(object obj) => obj is ArgbColor other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(alpha, red, green, blue);

    public static bool operator ==(ArgbColor left, ArgbColor right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(ArgbColor left, ArgbColor right) => !(left == right);
}
