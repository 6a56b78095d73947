/*
 * The 32-bit PE TLS directory (24 bytes). Only the virtual address of the zero-terminated callback
 * array is named, at byte 12 (the 64-bit form is LongRecord, with it at byte 24).
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct Tls32Directory
{
    [FieldOffset(12)]
    internal readonly int Timestamp;
}
