/*
 * The processor information record (SMBIOS type 4), laid out as SmbiosTables.ProcessorEntry.
 */
using App;

public sealed class ProcessorTable : ValueHolder<SmbiosTables.ProcessorEntry>
{
}
