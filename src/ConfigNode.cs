/// <summary>
/// The root node a SettingsBundle refers to. The bundle only stores and hands it back and nothing
/// in the program reads it, so no member of it is known.
/// </summary>
public sealed class ConfigNode
{
}
