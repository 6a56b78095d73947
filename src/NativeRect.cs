using System.Runtime.InteropServices;

/// <summary>
/// Fields follow the Win32 RECT order; as a class it is passed to native code by reference without
/// a ref keyword.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal sealed class NativeRect
{
    internal int Left;

    internal int Top;

    internal int Right;

    internal int Bottom;
}
