/*
 * The program's user32/gdi32/dwmapi declarations. Only the calls the program makes are here.
 */
using System.Runtime.InteropServices;
using HandyControl.Tools.Interop;

internal static class NativeMethods
{
    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetCursorPos(ref InteropValues.POINT point);

    [DllImport("user32.dll")]
    internal static extern nint MonitorFromPoint(InteropValues.POINT point, int flags);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetMonitorInfo(nint monitor, ref InteropValues.MONITORINFO info);

    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetWindowRect(nint window, out InteropValues.RECT rect);
}
