/*
 * The management device component record (SMBIOS type 35), laid out as SmbiosTables.ManagementDeviceComponent.
 */
using App;

public sealed class DescriptionProvider : ValueHolder<SmbiosTables.ManagementDeviceComponent>
{
}
