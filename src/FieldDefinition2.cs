using System;
using System.Windows;
using System.Windows.Controls;

public sealed class FieldDefinition2
{
    private string description;
    private string title;
    private bool isEnabled = true;
    private string label = ResourceStringTable.GetString(105034911);
    private string address = ResourceStringTable.GetString(105053439);
    private string tooltip = ResourceStringTable.GetString(105050601);
    private int width;
    private bool isReadOnly;
    private bool isVisible = true;
    private bool isRequired = true;
    private bool isSortable = true;
    private ColumnType kind = (ColumnType)7;
    private ElementTemplate template;
    private App.ValueDisplayType displayType;
    private string comboBoxValues;
    private string format;
    [System.Text.Json.Serialization.JsonPropertyName("...,..;,,,.,.,;;,;;,;;.,;;,..;")]
    public string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            bool unchanged = value == this.description;
            if (!unchanged)
            {
                this.description = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105021336));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";;.;;..,.,,;,.;;;.;,;,...,;..;")]
    public string Title
    {
        get
        {
            return this.title;
        }
        set
        {
            bool unchanged = value == this.title;
            if (!unchanged)
            {
                this.title = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917267));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",;,..,,;,.;.;,;.,,;,;;,;;.,,,,")]
    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
        set
        {
            bool unchanged = value == this.isEnabled;
            if (!unchanged)
            {
                this.isEnabled = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105087018));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",;,..;,,.......,...;,.,;.,,;;;")]
    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            bool unchanged = value == this.label;
            if (!unchanged)
            {
                this.label = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037085));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";..,,;....,....,;..,,;.;.;..;.")]
    public string Address
    {
        get
        {
            return this.address;
        }
        set
        {
            bool unchanged = value == this.address;
            if (!unchanged)
            {
                this.address = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105045138));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(".,..,;;.......;.,.,;.,.;.,.;.,")]
    public string Tooltip
    {
        get
        {
            return this.tooltip;
        }
        set
        {
            bool unchanged = value == this.tooltip;
            if (!unchanged)
            {
                this.tooltip = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917283));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName("...,,;.,;,.,;;,,;,,;.;,;,;.;..")]
    public ColumnType Kind
    {
        get
        {
            return this.kind;
        }
        set
        {
            bool unchanged = value == this.kind;
            if (!unchanged)
            {
                this.kind = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037180));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";;.;,,.,.,.,.,.,,....;.;,.,;;,")]
    public int Width
    {
        get
        {
            return this.width;
        }
        set
        {
            bool unchanged = value == this.width;
            if (!unchanged)
            {
                this.width = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105084268));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,,;;;,;;;;..;,;.,..,;,,.;.,,.")]
    public bool IsReadOnly
    {
        get
        {
            return this.isReadOnly;
        }
        set
        {
            bool unchanged = value == this.isReadOnly;
            if (!unchanged)
            {
                this.isReadOnly = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917418));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,,;;;...;;..;,;.,..,;,,.;.,,.")]
    public bool IsVisible
    {
        get
        {
            return this.isVisible;
        }
        set
        {
            bool unchanged = value == this.isVisible;
            if (!unchanged)
            {
                this.isVisible = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105052940));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",;,;.,,.;.;,;;....;,;.;,;,,,..")]
    public bool IsRequired
    {
        get
        {
            return this.isRequired;
        }
        set
        {
            bool unchanged = value == this.isRequired;
            if (!unchanged)
            {
                this.isRequired = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917293));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,;;,,....;,;.,,,,;;,;.,;....,")]
    public bool IsSortable
    {
        get
        {
            return this.isSortable;
        }
        set
        {
            bool unchanged = value == this.isSortable;
            if (!unchanged)
            {
                this.isSortable = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917309));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",..;...,.,;;.;,.,.,;,,.,;.,,.;")]
    public ElementTemplate Template
    {
        get
        {
            return this.template;
        }
        set
        {
            bool unchanged = value == this.template;
            if (!unchanged)
            {
                this.template = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917325));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";;..;.,.,.;.;.,,,.,,.,..;.;;..")]
    public App.ValueDisplayType DisplayType
    {
        get
        {
            return this.displayType;
        }
        set
        {
            bool unchanged = value == this.displayType;
            if (!unchanged)
            {
                this.displayType = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037532));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,,;;,;.;..;,,.,;,,;,.;.,.,,,.")]
    public string ComboBoxValues
    {
        get
        {
            return this.comboBoxValues;
        }
        set
        {
            bool unchanged = value == this.comboBoxValues;
            if (!unchanged)
            {
                this.comboBoxValues = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917393));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,..,.;..,;.,;,...;,;.;;;.;.;;")]
    public string Format
    {
        get
        {
            return this.format;
        }
        set
        {
            bool unchanged = value == this.format;
            if (!unchanged)
            {
                this.format = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037108));
            }
        }
    }
    public FieldDefinition2()
    {
    }
    private void OnPropertyChanged(string propertyName)
    {
    }
}
