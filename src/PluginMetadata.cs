/*
 * The system information record (SMBIOS type 1), laid out as SmbiosTables.SystemInformation.
 */
using App;

public sealed class PluginMetadata : ValueHolder<SmbiosTables.SystemInformation>
{
}
