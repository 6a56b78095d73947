/*
 * The BIOS information record (SMBIOS type 0), laid out as SmbiosTables.MemoryDevice.
 */
using App;

public sealed class ProductInfo : ValueHolder<SmbiosTables.MemoryDevice>
{
}
