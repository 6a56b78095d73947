using System.Runtime.InteropServices;

/// <summary>
/// Six consecutive ints fill bytes 16–39 after 16 unnamed bytes, making the struct 40 bytes long.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ValueBlock
{
    [FieldOffset(16)]
    internal readonly int Value0;

    [FieldOffset(20)]
    internal readonly int Value1;

    [FieldOffset(24)]
    internal readonly int Value2;

    [FieldOffset(28)]
    internal readonly int Value3;

    [FieldOffset(32)]
    internal readonly int Value4;

    [FieldOffset(36)]
    internal readonly int Value5;
}
