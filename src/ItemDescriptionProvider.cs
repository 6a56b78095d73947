/*
 * The management device record (SMBIOS type 34), laid out as SmbiosTables.ManagementDevice.
 */
using App;

public sealed class ItemDescriptionProvider : ValueHolder<SmbiosTables.ManagementDevice>
{
}
