using System.Runtime.InteropServices;

/// <summary>
/// In a 64-bit process, four padding bytes follow Count, placing Pointer at offset 8 for 16 bytes
/// total.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal sealed class PointerPairRecord
{
    internal int Count;

    internal nint Pointer;
}
