using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct LongRecord
{
    [FieldOffset(24)]
    internal readonly long Timestamp;
}
