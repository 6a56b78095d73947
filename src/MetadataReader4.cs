/*
 * Turns the string references of a memory device record into text through GetNameAt.
 */
using App;

/// <summary>
/// Reads string fields of a hardware table record
/// </summary>
public sealed class MetadataReader4 : ValueHolder<SmbiosTables.ProcessorInformation>
{
    /// <summary>
    /// Each getter reads the current record with GetValue, resolves one of its fields through
    /// GetNameAt and maps a null result to an empty string, so these getters never return null.
    /// </summary>
    public string GetDisplayName()
    {
        string value = GetNameAt(GetValue().CacheHandle2);
        return value ?? string.Empty;
    }

    public string GetDescription()
    {
        string value = GetNameAt(GetValue().CacheHandle3);
        return value ?? string.Empty;
    }

    public string GetCategory()
    {
        // Resolves the MaxSpeedRaw field as a string reference, the same way the other getters use
        // their own fields.
        string value = GetNameAt(GetValue().MaxSpeedRaw);
        return value ?? string.Empty;
    }

    public string GetVersion()
    {
        string value = GetNameAt(GetValue().CurrentSpeedRaw);
        return value ?? string.Empty;
    }

    public string GetAuthor()
    {
        string value = GetNameAt(GetValue().ExtraByte1);
        return value ?? string.Empty;
    }

    public string GetCopyright()
    {
        string value = GetNameAt(GetValue().ExtraByte2);
        return value ?? string.Empty;
    }

    public string GetLicense()
    {
        // Uses the ThreadFlags field as the string reference.
        string value = GetNameAt(GetValue().ThreadFlags);
        return value ?? string.Empty;
    }
}
