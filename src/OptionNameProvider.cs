/*
 * Publicly returns the names supplied by the base class's GetNames.
 */
using App;

public sealed class OptionNameProvider : ValueHolder<SmbiosTables.SystemConfigurationOptions>
{
    public string[] GetOptionNames()
    {
        return GetNames();
    }
}
