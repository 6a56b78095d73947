/// <summary>
/// Immutable pair of a relocation kind and a sequence number, set once at construction.
/// </summary>
public readonly struct SourcedValue
{
    public readonly ulong sequence;
    public readonly RelocationKind source;

    public SourcedValue(RelocationKind source, ulong sequence)
    {
        this.source = source;
        this.sequence = sequence;
    }
}
