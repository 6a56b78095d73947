/*
 * The voltage probe record (SMBIOS type 26), laid out as SmbiosTables.ProcessorProbe.
 */
using App;

public sealed class VoltageProbeTable : ValueHolder<SmbiosTables.ProcessorProbe>
{
}
