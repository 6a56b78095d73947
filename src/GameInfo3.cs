// JSON[de]Serialize
internal sealed class GameInfo3
{

    private string gameDisplayName;
    private string game;
    /// <summary>
    /// When the JSON has no icon_color_id, the deserializer never calls the setter, so the value
    /// stays 7.
    /// </summary>
    private int iconColorID = 7;

    /// <summary>
    /// System.Text.Json needs this parameterless constructor to create the object before it fills
    /// the properties through their setters.
    /// </summary>
    public GameInfo3() { }
    public GameInfo3(string name, string displayName)
    {
        Name = name;
        DisplayName = displayName;
    }
    
    /// <summary>
    /// The attributes fix the stored JSON keys, so renaming these properties does not change the
    /// file format.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("game")]
    public string Name { get => game; set => game = value; }
    [System.Text.Json.Serialization.JsonPropertyName("game_display_name")]
    public string DisplayName { get => gameDisplayName; set => gameDisplayName = value; }
    [System.Text.Json.Serialization.JsonPropertyName("icon_color_id")]
    public int IconColorId { get => iconColorID; set => iconColorID = value; }
}
