public partial struct PrimitiveType
{
    /// <summary>
    /// A simple type index: the kind in bits 0-7 and the pointer mode in bits 8-10.
    /// </summary>
    public PrimitiveType(ElementKind kind, PointerMode mode = PointerMode.Direct)
    {
        value = (uint)kind | (uint)mode;
    }
}
