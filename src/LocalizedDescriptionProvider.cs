/*
 * Exposes a description localized from the held value's slot count.
 */
using App;

public sealed partial class LocalizedDescriptionProvider : ValueHolder<SmbiosTables.MemoryControllerInfo>
{
    public string Description => GetNameAt(GetValue().SlotCount);
}
