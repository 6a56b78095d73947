/*
 * Builds ResourceIOException instances for a TrackedLoader failure, optionally with a numeric
 * code, and returns them instead of throwing.
 */
using System.IO;

public static class LoadExceptionFactory
{
    public static IOException CreateLoadException(TrackedLoader loader, string message)
    {
        return new ResourceIOException(loader, message);
    }

    public static IOException CreateLoadException(TrackedLoader loader, string message, int code)
    {
        return new ResourceIOException(loader, message, code);
    }
}
