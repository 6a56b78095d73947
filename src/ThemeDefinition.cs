/*
 * A header theme file (JSON): the three header colours as text, the header image, and whether the
 * theme needs dark or light mode. The *SolidBrush properties give the colours as brushes, null
 * for an empty or unreadable colour.
 */
using System.Text.Json.Serialization;
using System.Windows.Media;

public sealed class ThemeDefinition
{
    public string BackgroundBrush { get; set; }
    public string ForegroundBrush { get; set; }
    public string ForegroundBrush2 { get; set; }
    public byte[] BackgroundImage { get; set; }
    public bool ForceLightOrDarkMode { get; set; }
    public bool RequiresDarkMode { get; set; }

    [JsonIgnore]
    public SolidColorBrush BackgroundSolidBrush => ToBrush(BackgroundBrush);

    [JsonIgnore]
    public SolidColorBrush ForegroundSolidBrush => ToBrush(ForegroundBrush);

    [JsonIgnore]
    public SolidColorBrush ForegroundSolidBrush2 => ToBrush(ForegroundBrush2);

    private static SolidColorBrush ToBrush(string color)
    {
        if (string.IsNullOrEmpty(color))
            return null;
        try
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
        }
        catch (System.FormatException)
        {
            return null;
        }
    }
}
