/*
 * Holds the process-wide HID backend: the MessageHub of this machine's devices, started (its
 * ResourceLookup created and initialized) the first time anything asks for it.
 */
internal static class BackendLoader
{
    private static readonly MessageHub backend = CreateBackend();

    public static MessageHub Backend
    {
        get { return backend; }
    }

    private static MessageHub CreateBackend()
    {
        MessageHub hub = new HidDeviceHub();
        hub.Start();
        return hub;
    }
}
