/*
 * The memory controller record (SMBIOS type 5), laid out as SmbiosTables.StateRecord.
 */
using App;

public sealed class MemoryControllerTable : ValueHolder<SmbiosTables.StateRecord>
{
}
