/*
 * Wraps a handle value, tests its two lowest bits as flags, and hands out one shared instance that
 * wraps zero.
 */
using System;

public sealed partial class TaggedHandle : HandleBase
{
    private static readonly TaggedHandle InvalidHandle = new TaggedHandle(IntPtr.Zero, true);

    // Get the shared empty handle.
    public static TaggedHandle GetInvalidHandle()
    {
        return InvalidHandle;
    }

    public bool IsBit0Set()
    {
        return (handle.ToInt64() & 1L) != 0L;
    }

    public bool IsBit1Set()
    {
        return (handle.ToInt64() & 2L) != 0L;
    }

    public bool HasAnyLowBitSet()
    {
        // Mask 3 covers bits 0 and 1, so this is true whenever either single-bit check is true; a
        // value of 2 gives true.
        return (handle.ToInt64() & 3L) != 0L;
    }
}
