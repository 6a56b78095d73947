/// <summary>
/// A simple (built-in) type; its size follows from its kind.
/// </summary>
public sealed class BuiltinTypeSize : ModuleExport
{
    internal BuiltinTypeSize(ElementCache owner, PrimitiveType type, ElementFlags flags)
        : base(owner, type, flags, GetSize(type.GetElementKind()), type.GetTypeName())
    {
    }

    private static ulong GetSize(ElementKind kind)
    {
        switch (kind)
        {
            case ElementKind.SignedCharacter:
            case ElementKind.UnsignedCharacter:
            case ElementKind.NarrowCharacter:
            case ElementKind.Character8:
            case ElementKind.SByte:
            case ElementKind.Byte:
            case ElementKind.Boolean8:
                return 1;
            case ElementKind.WideCharacter:
            case ElementKind.Character16:
            case ElementKind.Int16Short:
            case ElementKind.UInt16Short:
            case ElementKind.Int16:
            case ElementKind.UInt16:
            case ElementKind.Float16:
            case ElementKind.Boolean16:
                return 2;
            case ElementKind.HResult:
            case ElementKind.Character32:
            case ElementKind.Int32Long:
            case ElementKind.UInt32Long:
            case ElementKind.Int32:
            case ElementKind.UInt32:
            case ElementKind.Float32:
            case ElementKind.Float32PartialPrecision:
            case ElementKind.Boolean32:
            case ElementKind.Complex16:
                return 4;
            case ElementKind.Float48:
                return 6;
            case ElementKind.Int64Quad:
            case ElementKind.UInt64Quad:
            case ElementKind.Int64:
            case ElementKind.UInt64:
            case ElementKind.Float64:
            case ElementKind.Boolean64:
            case ElementKind.Complex32:
            case ElementKind.Complex32PartialPrecision:
                return 8;
            case ElementKind.Float80:
                return 10;
            case ElementKind.Complex48:
                return 12;
            case ElementKind.Int128Oct:
            case ElementKind.UInt128Oct:
            case ElementKind.Int128:
            case ElementKind.UInt128:
            case ElementKind.Float128:
            case ElementKind.Complex64:
            case ElementKind.Boolean128:
                return 16;
            case ElementKind.Complex80:
                return 20;
            case ElementKind.Complex128:
                return 32;
        }
        return 0;
    }
}
