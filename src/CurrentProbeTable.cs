/*
 * The electrical current probe record (SMBIOS type 29), laid out as SmbiosTables.MemoryErrorInfo.
 */
using App;

public sealed class CurrentProbeTable : ValueHolder<SmbiosTables.MemoryErrorInfo>
{
}
