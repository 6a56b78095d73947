/*
 * The portable battery record (SMBIOS type 22), laid out as SmbiosTables.BiosInformation.
 */
using App;

public sealed class PortableBatteryTable : ValueHolder<SmbiosTables.BiosInformation>
{
}
