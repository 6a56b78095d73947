/*
 * Stand-in for the vendor lighting SDK's native calls (the SDK and its DLL cannot be had here).
 * It finds no device: the LED position table it hands out holds no LEDs, reading colours fills
 * nothing and writing colours lights nothing; both report failure.
 */
using System.Runtime.InteropServices;

internal static class NativeBridge2
{
    private static nint emptyTable;

    /// <summary>
    /// The LED position table of the current device: a count and a pointer to the positions.
    /// Here the count is 0 and the pointer null.
    /// </summary>
    internal static nint GetCurrentHandle()
    {
        if (emptyTable == 0)
        {
            var table = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(PointerPairRecord)));
            Marshal.StructureToPtr(new PointerPairRecord { Count = 0, Pointer = 0 }, table, false);
            emptyTable = table;
        }

        return emptyTable;
    }

    /// <summary>
    /// Reads the colours of the LEDs named in a NativeRect array; with no device nothing is read.
    /// </summary>
    internal static bool SetBit(int count, nint colors) => false;

    /// <summary>
    /// Writes the colours of a NativeRect array to the LEDs; with no device nothing is written.
    /// </summary>
    internal static bool TestBit(int count, nint colors) => false;
}
