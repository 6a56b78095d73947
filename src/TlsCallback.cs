/*
 * A thread-start callback of a PE image, kept as a file offset.
 */
internal sealed class TlsCallback
{
    internal TlsCallback(int offset)
    {
        Offset = offset;
    }

    internal readonly int Offset;
}
