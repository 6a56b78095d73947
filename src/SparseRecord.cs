using System.Runtime.InteropServices;

/// <summary>
/// Size=20 ends exactly at Third; bytes 4–11 are unnamed.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size=20)]
internal struct SparseRecord
{
    [FieldOffset(0)]
    internal readonly int First;

    [FieldOffset(12)]
    internal readonly int Second;

    [FieldOffset(16)]
    internal readonly int Third;
}
