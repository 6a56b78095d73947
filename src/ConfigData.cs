/*
 * Settings item serialized with System.Text.Json under explicit property names. Each setter stores
 * a new value only when it differs, then passes a name fetched from ResourceStringTable to
 * OnPropertyChanged. Assigning the current value returns early, so no notification follows. Items
 * holds ModuleSession entries and starts as an empty list.
 */
using System.Text.Json.Serialization;

public sealed class ConfigData {
    internal System.Collections.Generic.List<ModuleSession> Items = new();

    private string description;
    private string label;
    private bool isEnabled;
    private bool isHidden;
    private bool isLocked;
    private ElementTemplate options;


    [JsonPropertyName(";,,.;,.;,;;,,,,;,..,,;,,..,;,;")]
    public string Description {
        get {
            return description;
        }
        set {
            // String == compares contents, so an identical string with a different reference
            // counts as unchanged, and null equals null.
            if (value == description)
                return;

            description = value;
            OnPropertyChanged(ResourceStringTable.GetString(105021336));
        }
    }


    [JsonPropertyName(";..;..;.;.,;.;;.,;;..;..;;,,,,")]
    public string Label {
        get {
            return label;
        }
        set {
            if (value == label)
                return;

            label = value;
            OnPropertyChanged(ResourceStringTable.GetString(104917009));
        }
    }


    [JsonPropertyName(",;,,,.,..,;;,;.,,;.,;;;.;,;.;,")]
    public bool IsEnabled {
        get {
            return isEnabled;
        }
        set {
            if (value == isEnabled)
                return;

            isEnabled = value;
            OnPropertyChanged(ResourceStringTable.GetString(104917035));
        }
    }


    [JsonPropertyName("......;.,.,.,,.,,..,;.,.;..;..")]
    public bool IsHidden {
        get {
            return isHidden;
        }
        set {
            if (value == isHidden)
                return;

            isHidden = value;
            OnPropertyChanged(ResourceStringTable.GetString(104917056));
        }
    }


    [JsonPropertyName(";;....;.,.,.,,.,,..,;.,.;..;..")]
    public bool IsLocked {
        get {
            return isLocked;
        }
        set {
            if (value == isLocked)
                return;

            isLocked = value;
            OnPropertyChanged(ResourceStringTable.GetString(104917418));
        }
    }


    [JsonPropertyName(";....,.,.;..;,,.,,,.,,;.,..;;,")]
    public ElementTemplate Options {
        get {
            return options;
        }
        set {
            // For ElementTemplate, == is reference equality unless that type defines its own
            // operator, so an equal but distinct object still counts as a change.
            if (value == options)
                return;

            options = value;
            OnPropertyChanged(ResourceStringTable.GetString(104917325));
        }
    }


    /// <summary>
    /// The parameterless constructor lets System.Text.Json create the instance and then assign
    /// values through the setters above.
    /// </summary>
    public ConfigData() {
    }


    private void OnPropertyChanged(string propertyName) {
    }
}
