/// <summary>
/// Target processor of a compile record (CV_CPU_TYPE_e of cvinfo.h).
/// </summary>
public enum BlockHandle : ushort
{
    Intel8080 = 0x00,
    Intel8086 = 0x01,
    Intel80286 = 0x02,
    Intel80386 = 0x03,
    Intel80486 = 0x04,
    Pentium = 0x05,
    PentiumPro = 0x06,
    Pentium3 = 0x07,
    Mips = 0x10,
    Alpha = 0x20,
    PowerPC601 = 0x30,
    Arm3 = 0x60,
    Thumb = 0x70,
    ArmNT = 0xf4,
    Ia64 = 0x80,
    X64 = 0xd0,
    Arm64 = 0xf6,
}
