/*
 * Three thin wrappers over ValueHolder for SmbiosTables sources; the label provider turns its
 * stored primary and secondary indexes into names through GetNameAt.
 */
using App;

public sealed class LocalizedTextProvider : ValueHolder<SmbiosTables.LabelSource>
{
    public string GetPrimaryLabel() => GetNameAt(GetValue().PrimaryIndex);

    public string GetSecondaryLabel() => GetNameAt(GetValue().SecondaryIndex);
}

public sealed class GameItemProvider : ValueHolder<SmbiosTables.ItemSource>
{
}

public sealed class NameListProvider : ValueHolder<SmbiosTables.NameSource>
{
    public string[] GetNames2() => GetNames();
}
