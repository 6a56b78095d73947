/// <summary>
/// A virtual base class of a type: its access, the base type, the type of the virtual base
/// pointer, whether it is only an indirect base, the offset of the virtual base pointer and the
/// base's index in the virtual base table.
/// </summary>
public sealed class AttributeView
{
    public MemberAccess Access;

    public ModuleExport BaseType;

    public ModuleExport PointerType;

    public bool IsIndirect;

    public ulong PointerOffset;

    public ulong TableIndex;
}
