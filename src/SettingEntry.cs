/// <summary>
/// One entry of a SettingsBundle's entry list. The bundle only stores and hands back the list and
/// nothing in the program reads an entry, so no member of it is known.
/// </summary>
public sealed class SettingEntry
{
}
