using System.Text.Json.Serialization;

/// <summary>
/// JSON mapping of minimum and recommended speeds, kept as unparsed strings; absent keys leave a
/// property null.
/// </summary>
public sealed class SpeedRange
{
    private string minimum;
    private string recommended;
    [JsonPropertyName("minimum")]
    public string Minimum
    {
        get
        {
            return minimum;
        }
        set
        {
            minimum = value;
        }
    }
    [JsonPropertyName("recommended")]
    public string Recommended
    {
        get
        {
            return recommended;
        }
        set
        {
            recommended = value;
        }
    }
}
