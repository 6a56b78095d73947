/*
 * The skins the theme dictionaries are made for; Default is the skin loaded when none is chosen
 * and the one ResourceLoader falls back to. It stands in the global namespace so that ThemeDictionary,
 * ResourceLoader and UserSettings find it before WPF's System.Windows.ThemeMode, which has no Default.
 */
public enum ThemeMode
{
    Default,
    Dark,
    Light,
}
