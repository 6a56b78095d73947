/*
 * The system power supply record (SMBIOS type 39), laid out as SmbiosTables.SystemPowerSupply.
 */
using App;

public sealed class ResourceTextProvider : ValueHolder<SmbiosTables.SystemPowerSupply>
{
}
