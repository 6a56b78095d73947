/*
 * Diagnostic trace of the HID item code: formats the message and writes it to the trace listeners.
 */
using System.Diagnostics;
using System.Globalization;

internal static class TraceLog
{
    public static void Write(string format, params object[] args)
    {
        Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
    }
}
