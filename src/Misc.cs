/*
 * Three thin wrappers over ValueHolder for SmbiosTables sources; the label provider turns its
 * stored primary and secondary indexes into names through GetNameAt.
 */
using App;

public sealed class LocalizedTextProvider : ValueHolder<SmbiosTables.LabelSource>
{
    public string GetPrimaryLabel() => GetNameAt(GetValue().InternalDesignation);

    public string GetSecondaryLabel() => GetNameAt(GetValue().ExternalDesignation);
}

public sealed class GameItemProvider : ValueHolder<SmbiosTables.FirmwareInventory>
{
}

public sealed class NameListProvider : ValueHolder<SmbiosTables.NameSource>
{
    public string[] GetNames2() => GetNames();
}
