/// <summary>
/// Holds a single method that deliberately does nothing when called.
/// </summary>
internal static class NoOpHelpers
{
    public static void DoNothing()
    {
        /* Method intentionally left empty. */
    }
}
