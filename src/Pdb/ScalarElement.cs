/// <summary>
/// A pointer to a simple type, given by the pointer mode of a simple type index: 4 bytes for a
/// 32-bit pointer, 8 for a 64-bit one.
/// </summary>
public sealed class ScalarElement : ModuleExport
{
    internal ScalarElement(ElementCache owner, PrimitiveType type, ElementFlags flags)
        : base(owner, type, flags, GetSize(type.GetPointerMode()), type.GetTypeName())
    {
    }

    private static ulong GetSize(PointerMode mode)
    {
        switch (mode)
        {
            case PointerMode.NearPointer:
                return 2;
            case PointerMode.FarPointer:
            case PointerMode.HugePointer:
            case PointerMode.NearPointer32:
                return 4;
            case PointerMode.FarPointer32:
                return 6;
            case PointerMode.NearPointer64:
                return 8;
            case PointerMode.NearPointer128:
                return 16;
        }
        return 0;
    }
}
