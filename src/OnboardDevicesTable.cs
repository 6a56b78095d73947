/*
 * The onboard devices record (SMBIOS type 10), laid out as SmbiosTables.OemStrings.
 */
using App;

public sealed class OnboardDevicesTable : ValueHolder<SmbiosTables.OemStrings>
{
}
