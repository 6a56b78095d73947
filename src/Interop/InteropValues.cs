/*
 * The Win32 structs that the program passes to native calls, in the namespace its files import
 * (HandyControl's own InteropValues is internal to that package). Only the members used are here.
 */
using System.Runtime.InteropServices;

namespace HandyControl.Tools.Interop
{
    public static class InteropValues
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MONITORINFO
        {
            public uint cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }
    }
}
