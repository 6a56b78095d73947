/*
 * Declares memory layouts that mirror native records, P/Invoke entry points for shell stock icons,
 * shell change notification and system firmware tables (the COM shell item is in IComObjectHost.cs).
 * Explicit-layout structs name only the fields read at fixed byte offsets and leave the gaps
 * between them unnamed. Sequential classes are marshaled by reference, while structs are copied by
 * value. None of these types has behavior, so correctness rests on offsets, sizes and field order
 * matching the native side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Size=24 fixes the stride at 24 bytes although Extra ends at byte 20, so bytes 0–3, 12–15 and
/// 20–23 stay unnamed.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size=24)]
internal struct NativeCodeRecord
{
    [FieldOffset(4)]
    internal readonly int Code;

    [FieldOffset(8)]
    internal readonly int Length;

    [FieldOffset(16)]
    internal readonly int Extra;
}

[StructLayout(LayoutKind.Explicit)]
internal struct ExtendedRecord
{
    [FieldOffset(20)]
    internal readonly IntPoint Bounds;
}

[StructLayout(LayoutKind.Explicit)]
internal struct PagedRecord
{
    [FieldOffset(32)]
    internal readonly ListEntry64 Bounds;
}

[StructLayout(LayoutKind.Explicit)]
internal struct PairedRecord
{
    [FieldOffset(12)]
    internal readonly int RowIndex;

    [FieldOffset(16)]
    internal readonly int ColumnIndex;
}

/// <summary>
/// Without an explicit Size, the struct ends after FrameEnd, so it spans 104 + 8 = 112 bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct SpanRecord
{
    [FieldOffset(24)]
    internal readonly long FrameTime;

    [FieldOffset(104)]
    internal readonly long FrameEnd;
}

/// <summary>
/// ListEntry64 slots sit 16 bytes apart; Reserved at offset 200 extends the struct beyond Last so its
/// size covers the whole native record.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ChainRecord
{
    [FieldOffset(0)]
    internal readonly ListEntry64 First;

    [FieldOffset(16)]
    internal readonly ListEntry64 Second;

    [FieldOffset(32)]
    internal readonly ListEntry64 Third;

    [FieldOffset(48)]
    internal readonly long Sequence;

    [FieldOffset(72)]
    internal UnicodeString64 Primary;

    [FieldOffset(88)]
    internal UnicodeString64 Secondary;

    [FieldOffset(112)]
    internal readonly ListEntry64 Last;

    [FieldOffset(200)]
    private readonly WideTail Reserved;
}

public static partial class ShellNativeMethods
{
    /// <summary>
    /// Size must be set to this struct's marshaled size before SHGetStockIconInfo is called; Path
    /// is an inline 260-character Unicode buffer, so longer paths are cut off.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StockIconInfo
    {
        public uint Size;

        public nint IconHandle;

        public int Index;

        public int Flags;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string Path;
    }

    /// <summary>
    /// Returns an HRESULT, zero on success; an icon handle returned here belongs to the caller, who
    /// must destroy it.
    /// </summary>
    [DllImport("shell32.dll", EntryPoint = "SHGetStockIconInfo")]
    internal static extern int SHGetStockIconInfo(ShellNativeMethods.StockIconId iconId, uint flags, ref ShellNativeMethods.StockIconInfo info);

    [DllImport("shell32.dll", EntryPoint = "SHChangeNotify")]
    internal static extern int SHChangeNotify(int eventId, int flags, nint item1, nint item2);
}

/// <summary>
/// Sequential layout places Small at 0–1, Word1–Word13 at 2–27, Medium at 28–35, Word14–Word15 at
/// 36–39, Large at 40–59 and Checksum at 60, 64 bytes with no padding.
/// </summary>
public unsafe struct ExtendedDataBlock
{
    public fixed byte Small[2];

    public ushort Word1;

    public ushort Word2;

    public ushort Word3;

    public ushort Word4;

    public ushort Word5;

    public ushort Word6;

    public ushort Word7;

    public ushort Word8;

    public ushort Word9;

    public ushort Word10;

    public ushort Word11;

    public ushort Word12;

    public ushort Word13;

    public fixed ushort Medium[4];

    public ushort Word14;

    public ushort Word15;

    public fixed ushort Large[10];

    public uint Checksum;
}

/// <summary>
/// Pack=1 removes padding: Counter sits at 8192, Flag at 8216, Size1 at 8224, Reserved at 8248 and
/// Trailer at 8760, totalling 8912 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
internal unsafe struct PackedRecord2
{
    public fixed byte Header[8192];

    public long Counter;

    public long Offset1;

    public long Offset2;

    public int Flag;

    public int Mode;

    public long Size1;

    public long Size2;

    public long Size3;

    public fixed long Reserved[64];

    public fixed byte Trailer[152];
}

[StructLayout(LayoutKind.Sequential)]
internal sealed class TableRecord
{
    internal EventKind Descriptor;

    internal nint Pointer;

    internal int Length;

    internal int Capacity;

    internal int Status;
}

[StructLayout(LayoutKind.Explicit)]
internal struct PointerBlock
{
    [FieldOffset(0)]
    internal readonly IntPoint First;

    [FieldOffset(8)]
    internal readonly IntPoint Second;

    [FieldOffset(16)]
    internal readonly IntPoint Third;

    [FieldOffset(24)]
    internal readonly int Sequence;

    [FieldOffset(36)]
    internal UnicodeString32 Primary;

    [FieldOffset(44)]
    internal UnicodeString32 Secondary;

    [FieldOffset(60)]
    internal readonly IntPoint Last;

    [FieldOffset(104)]
    private readonly NarrowTail Reserved;
}

public struct ValueHolder2
{
    public uint Value;
}

internal struct IntPoint
{
    internal int X;

    internal int Y;
}

public struct UIntPair
{
    public uint Low;

    public uint High;
}
