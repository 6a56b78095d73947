/*
 * The program's user32/gdi32/dwmapi/shell32 declarations. Only the calls the program makes are here.
 */
using System;
using System.Runtime.InteropServices;
using HandyControl.Tools.Interop;

internal static partial class NativeMethods
{
    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetCursorPos(out InteropValues.POINT point);

    [DllImport("user32.dll")]
    internal static extern nint MonitorFromPoint(InteropValues.POINT point, int flags);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetMonitorInfo(nint monitor, ref InteropValues.MONITORINFO info);

    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool GetWindowRect(nint window, out InteropValues.RECT rect);

    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool SetWindowPos(IntPtr window, IntPtr insertAfter, int x, int y, int width, int height, uint flags);

    [DllImport("user32.dll")]
    internal static extern IntPtr GetDC(HandleRef window);

    [DllImport("user32.dll")]
    internal static extern IntPtr GetDC(IntPtr window);

    [DllImport("user32.dll")]
    internal static extern int ReleaseDC(HandleRef window, HandleRef deviceContext);

    [DllImport("user32.dll")]
    internal static extern int ReleaseDC(IntPtr window, IntPtr deviceContext);

    [DllImport("gdi32.dll")]
    internal static extern int GetDeviceCaps(HandleRef deviceContext, int index);

    [DllImport("gdi32.dll")]
    internal static extern int GetDeviceCaps(IntPtr deviceContext, int index);

    [DllImport("gdi32.dll", SetLastError = true)]
    internal static extern IntPtr CreateCompatibleDC(IntPtr deviceContext);

    [DllImport("gdi32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool DeleteDC(IntPtr deviceContext);

    [DllImport("gdi32.dll")]
    internal static extern IntPtr SelectObject(IntPtr deviceContext, IntPtr gdiObject);

    [DllImport("gdi32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool DeleteObject(IntPtr gdiObject);

    [DllImport("gdi32.dll", EntryPoint = "CreateDIBSection", SetLastError = true)]
    internal static extern IntPtr CreateDibSection(IntPtr deviceContext, ref InteropValues.BITMAPINFO info, uint usage, out IntPtr bits, IntPtr section, uint offset);

    [DllImport("user32.dll")]
    internal static extern int GetSystemMetrics(InteropValues.SystemMetric metric);

    [DllImport("shell32.dll")]
    internal static extern uint SHAppBarMessage(int message, ref InteropValues.APPBARDATA data);

    [DllImport("user32.dll")]
    internal static extern uint GetWindowThreadProcessId(IntPtr window, out uint processId);

    [DllImport("user32.dll")]
    internal static extern IntPtr GetForegroundWindow();

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool SetForegroundWindow(IntPtr window);

    /// <summary>Joins or parts the input queues of two threads.</summary>
    internal static bool AttachThreadInput(in uint attachFrom, in uint attachTo, bool attach) => AttachThreadInputNative(attachFrom, attachTo, attach);

    [DllImport("user32.dll", EntryPoint = "AttachThreadInput")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool AttachThreadInputNative(uint attachFrom, uint attachTo, [MarshalAs(UnmanagedType.Bool)] bool attach);

    [DllImport("user32.dll")]
    internal static extern IntPtr GetSystemMenu(IntPtr window, [MarshalAs(UnmanagedType.Bool)] bool revert);

    [DllImport("user32.dll")]
    internal static extern int EnableMenuItem(IntPtr menu, uint item, uint enable);

    [DllImport("dwmapi.dll")]
    internal static extern int DwmExtendFrameIntoClientArea(IntPtr window, in InteropValues.Margins margins);

    /// <summary>Sets one int-valued DWM attribute of a window.</summary>
    internal static int DwmSetWindowAttribute(IntPtr window, InteropValues.DwmAttribute attribute, int value) => DwmSetWindowAttribute(window, attribute, ref value, sizeof(int));

    [DllImport("dwmapi.dll")]
    private static extern int DwmSetWindowAttribute(IntPtr window, InteropValues.DwmAttribute attribute, ref int value, int size);

    /// <summary>Asks DWM to round the window's corners (Windows 11; older systems ignore it).</summary>
    internal static void SetRoundWindowPreference(HandleRef window)
    {
        DwmSetWindowAttribute(window.Handle, InteropValues.DwmAttribute.DWMWA_WINDOW_CORNER_PREFERENCE, 2);
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr GetModuleHandle(string moduleName);

    [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern ushort RegisterClass(ref InteropValues.WNDCLASS windowClass);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool UnregisterClass(IntPtr classAtom, IntPtr instance);

    /// <summary>Sets a window value; 64-bit processes need the pointer-sized entry point.</summary>
    internal static IntPtr SetWindowLong(IntPtr window, int index, IntPtr value)
    {
        return IntPtr.Size == 8 ? SetWindowLongPtr(window, index, value) : new IntPtr(SetWindowLong32(window, index, value.ToInt32()));
    }

    [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
    private static extern IntPtr SetWindowLongPtr(IntPtr window, int index, IntPtr value);

    [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
    private static extern int SetWindowLong32(IntPtr window, int index, int value);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool DestroyWindow(IntPtr window);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr DefWindowProc(IntPtr window, int message, IntPtr wParam, IntPtr lParam);
}
