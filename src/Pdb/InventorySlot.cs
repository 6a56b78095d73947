/// <summary>
/// An array type: its element type and the number of elements its size holds.
/// </summary>
public sealed class InventorySlot : ModuleExport
{
    private readonly FieldNode array;

    internal InventorySlot(ElementCache owner, PrimitiveType type, FieldNode array, ElementFlags flags)
        : base(owner, type, flags, array.GetLength(), null)
    {
        this.array = array;
    }

    public FieldNode GetArray()
    {
        return array;
    }

    public ModuleExport GetElement()
    {
        return GetOwner()[array.GetElementType()];
    }

    public ulong GetCount()
    {
        ulong elementSize = GetElement()?.GetAddress() ?? 0;
        return elementSize == 0 ? 0 : GetAddress() / elementSize;
    }

    public override string Name
    {
        get { return (GetElement()?.Name ?? array.GetElementType().ToString()) + "[" + GetCount() + "]"; }
    }
}
