/*
 * The system enclosure or chassis record (SMBIOS type 3), laid out as SmbiosTables.SystemEnclosure.
 */
using App;

public sealed class LocalizedStrings : ValueHolder<SmbiosTables.SystemEnclosure>
{
}
