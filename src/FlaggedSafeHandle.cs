/*
 * Tests the two lowest bits of a wrapped handle value, hands out one shared zero-handle instance,
 * and holds a replaceable validity delegate.
 */
using System;

public sealed partial class FlaggedSafeHandle : CallbackSafeHandle
{
    private static readonly FlaggedSafeHandle invalidHandle = new FlaggedSafeHandle(IntPtr.Zero, true);

    public static FlaggedSafeHandle GetInvalid()
    {
        // Every call returns the same object.
        return invalidHandle;
    }

    public bool HasLowBitSet()
    {
        return (handle.ToInt64() & 1L) != 0L;
    }

    public bool HasSecondBitSet()
    {
        return (handle.ToInt64() & 2L) != 0L;
    }

    public bool HasAnyLowBits()
    {
        // Mask 3 covers both bits, so a value of 2 returns true.
        return (handle.ToInt64() & 3L) != 0L;
    }

    private static class HandleValidators
    {
        /// <summary>
        /// Null until something assigns it.
        /// </summary>
        public static Func<IntPtr, bool> IsValidHandle;
    }
}
