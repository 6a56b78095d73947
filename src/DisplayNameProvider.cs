/*
 * The system slot record (SMBIOS type 9), laid out as SmbiosTables.SystemSlot.
 */
using App;

public sealed class DisplayNameProvider : ValueHolder<SmbiosTables.SystemSlot>
{
}
