/*
 * One PE base relocation: the offset within its block's page and the relocation type.
 */
internal sealed class RelocationEntry
{
    internal RelocationEntry(short offset, Descriptor2 type)
    {
        Offset = offset;
        Type = type;
    }

    internal readonly short Offset;

    internal readonly Descriptor2 Type;
}
