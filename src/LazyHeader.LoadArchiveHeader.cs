/*
 * Where LazyHeader's table comes from, and how its header is read.
 */
public sealed partial class LazyHeader
{
    /// <summary>
    /// Reads the ACPI table with this signature from the firmware on first use.
    /// </summary>
    public LazyHeader(uint signature) : base(FirmwareNativeMethods.FirmwareTableProvider.Acpi, signature)
    {
    }

    public LazyHeader(byte[] table) : base(table)
    {
    }

    private void LoadArchiveHeader()
    {
        _header = ReadStructure<ContentFormat.Header>(GetData(), 0);
    }
}
