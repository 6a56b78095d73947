using System;
using System.Windows;
using System.Windows.Controls;

internal sealed class ConfigEntry
{
    private string key;
    private string value;
    [System.Text.Json.Serialization.JsonPropertyName(";..,,;,.,,.,,....;;;.;,,;...,;")]
    public string Key
    {
        get
        {
            return this.key;
        }
        set
        {
            this.key = value;
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",..;...,.;.;,..,.;..,;;,,;,;;.")]
    public string Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }
}
