/// <summary>
/// CodeView simple type pointer modes, as they sit in bits 8-10 of a type index (cvinfo.h).
/// </summary>
public enum PointerMode : uint
{
    Direct = 0x000,
    NearPointer = 0x100,
    FarPointer = 0x200,
    HugePointer = 0x300,
    NearPointer32 = 0x400,
    FarPointer32 = 0x500,
    NearPointer64 = 0x600,
    NearPointer128 = 0x700,
}
