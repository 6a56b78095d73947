/*
 * The onboard devices extended record (SMBIOS type 41), laid out as SmbiosTables.PortConnector.
 */
using App;

public sealed class OnboardDevicesExtendedTable : ValueHolder<SmbiosTables.PortConnector>
{
}
