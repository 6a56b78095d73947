using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct OffsetRecord
{
    [FieldOffset(20)]
    internal readonly int Offset;
}
