/*
 * The group associations record (SMBIOS type 14), laid out as SmbiosTables.ComponentRecord.
 */
using App;

public sealed class DisplayNameProvider2 : ValueHolder<SmbiosTables.ComponentRecord>
{
}
