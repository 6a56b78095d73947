/*
 * Wraps a register with mask and zeroing options, emits an index operand, reads string fields from
 * a processor record, reads a fixed header record from a binary stream and names a reassemble
 * command. FlaggedValue is immutable: each With method returns a new copy whose Flags differ, so
 * options can be chained, and equality covers both the register and its flags. MetadataReader4
 * turns string references in its record into text through GetNameAt, and Header.Create fills every
 * field in one pass over the stream.
 */
using System;
using System.ComponentModel;
using App;

/// <summary>
/// A register operand together with its mask and zeroing flags
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct FlaggedValue : IEquatable<FlaggedValue>
{
    /// <summary>
    /// The register that this struct wraps
    /// </summary>
    public readonly Register2 Value;
    /// <summary>
    /// Holds the mask choice and the zeroing bit; it is default (no mask, no zeroing) when the
    /// value is built from a bare register.
    /// </summary>
    internal readonly HandleFlags Flags;
    /// <summary>
    /// Throws ArgumentException unless RegisterTable.IsGroupD accepts the register, so values built
    /// this way start from an accepted register with no flags.
    /// </summary>
    internal FlaggedValue(Register2 value)
    {
        if (!RegisterTable.IsGroupD(value)) throw new ArgumentException($"{ResourceStringTable.GetString(105054719)}{value}{ResourceStringTable.GetString(105054274)}", ResourceStringTable.GetString(105054303));
        Value = value;
        Flags = default;
    }
    /// <summary>
    /// Takes the flags as given and skips the group check; the With methods use it to copy an
    /// existing Value with new flags.
    /// </summary>
    internal FlaggedValue(Register2 value, HandleFlags flags)
    {
        Value = value;
        Flags = flags;
    }

    #region Masks

    /// <summary>
    /// Selects mask register 1
    /// </summary>
    public FlaggedValue WithFlag64()
    {
        // Because & binds tighter than |, this clears the bits covered by MaskBits and then sets
        // Mask1, keeping Zeroing; calling WithFlag64 after WithFlag448 leaves only Mask1 selected.
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask1);
    }
    /// <summary>
    /// Selects mask register 2
    /// </summary>
    public FlaggedValue WithFlag128()
    {
        // Same clear-then-set pattern as WithFlag64, so only the last mask chosen survives.
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask2);
    }
    /// <summary>
    /// Selects mask register 3
    /// </summary>
    public FlaggedValue WithFlag192()
    {
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask3);
    }
    /// <summary>
    /// Selects mask register 4
    /// </summary>
    public FlaggedValue WithFlag256()
    {
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask4);
    }
    /// <summary>
    /// Selects mask register 5
    /// </summary>
    public FlaggedValue WithFlag320()
    {
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask5);
    }
    /// <summary>
    /// Selects mask register 6
    /// </summary>
    public FlaggedValue WithFlag384()
    {
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask6);
    }
    /// <summary>
    /// Selects mask register 7
    /// </summary>
    public FlaggedValue WithFlag448()
    {
        return new FlaggedValue(Value, Flags & ~HandleFlags.MaskBits | HandleFlags.Mask7);
    }
    /// <summary>
    /// Enables zeroing
    /// </summary>
    public FlaggedValue WithFlag2()
    {
        // ORs Zeroing in without touching the mask bits, so it can come before or after a mask
        // call; no method here clears it again.
        return new FlaggedValue(Value, Flags | HandleFlags.Zeroing);
    }
    #endregion

    /// <summary>
    /// Returns the wrapped register
    /// </summary>
    public static implicit operator Register2(FlaggedValue value)
    {
        // Drops Flags, so two values that differ only in mask or zeroing convert to the same
        // register.
        return value.Value;
    }

    /// <inheritdoc />
    public bool Equals(FlaggedValue other)
    {
        // Both parts must match: the same register with Mask1 and with Mask2 is not equal.
        return Value == other.Value && Flags == other.Flags;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Mixes the register number, scaled by 397, with the flag bits; this agrees with Equals
        // because both use the same two fields.
        return ((int)Value * 397) ^ (int)Flags;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        return obj is FlaggedValue other && Equals(other);
    }

    /// <inheritdoc />
    public static bool operator ==(FlaggedValue left, FlaggedValue right)
    {
        return left.Equals(right);
    }

    /// <inheritdoc />
    public static bool operator !=(FlaggedValue left, FlaggedValue right)
    {
        return !left.Equals(right);
    }
}

/// <inheritdoc />
internal sealed class IndexEmitter : ExpressionBase
{
    /// <summary>
    /// Stored unchanged and handed to the writer on every emit.
    /// </summary>
    private readonly int Index;

    public IndexEmitter(int index)
    {
        Index = index;
    }

    /// <inheritdoc />
    public override void EmitOperand(CodeWriter writer, in CodeWriter2 context, int position)
    {
        // Leaves the encoding to writer.uki, passing the index together with the context and
        // operand position.
        writer.uki(Index, in context, position);
    }

    /// <inheritdoc />
    public override OperandKind2 GetBaseValue()
    {
        // Adds nothing to the base result.
        return base.GetBaseValue();
    }
}
