/*
 * The loader's list links, counted strings and record tails that ChainRecord (64-bit) and
 * PointerBlock (32-bit) read from another process: LIST_ENTRY64, UNICODE_STRING64/32 and the
 * rest of LDR_DATA_TABLE_ENTRY after offset 200 (64-bit) or 104 (32-bit).
 */
using System.Runtime.InteropServices;

/// <summary>LIST_ENTRY64: forward and back links.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct ListEntry64
{
    internal long Flink;

    internal long Blink;
}

/// <summary>UNICODE_STRING64: byte lengths, then the buffer address at offset 8.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct UnicodeString64
{
    internal ushort Length;

    internal ushort MaximumLength;

    internal long Buffer;
}

/// <summary>UNICODE_STRING32.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct UnicodeString32
{
    internal ushort Length;

    internal ushort MaximumLength;

    internal int Buffer;
}

/// <summary>Bytes 200 to 288 (0x120, the record's size) of the 64-bit entry.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct WideTail
{
    private fixed byte bytes[88];
}

/// <summary>Bytes 104 to 168 (0xA8, the record's size) of the 32-bit entry.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct NarrowTail
{
    private fixed byte bytes[64];
}
