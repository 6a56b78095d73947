/*
 * The baseboard record (SMBIOS type 2), laid out as SmbiosTables.CompactRecord.
 */
using App;

public sealed class BaseboardTable : ValueHolder<SmbiosTables.CompactRecord>
{
}
