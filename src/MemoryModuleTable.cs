/*
 * The memory module record (SMBIOS type 6), laid out as SmbiosTables.MemoryModule.
 */
using App;

public sealed class MemoryModuleTable : ValueHolder<SmbiosTables.MemoryModule>
{
}
