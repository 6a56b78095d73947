/// <summary>
/// Abstract base for editable value items. It holds focus, read-only state, an address string and a
/// description as plain settable properties, and subclasses supply Commit and ObjectValue. The
/// XmlInclude list lets XmlSerializer handle the listed App subclasses wherever a ValueEditor is
/// declared.
/// </summary>
[global::System.Xml.Serialization.XmlInclude(typeof(App.AddressEntryField))]
[global::System.Xml.Serialization.XmlInclude(typeof(App.CheckableValueItem))]
[global::System.Xml.Serialization.XmlInclude(typeof(App.NumericField))]
[global::System.Xml.Serialization.XmlInclude(typeof(App.Controls.NumberSetting))]
[global::System.Xml.Serialization.XmlInclude(typeof(App.MemoryEntry))]
public abstract class ValueEditor : ViewModelBase
{
    private bool isFocused;

    private bool readOnly;

    private string address;

    private string description;

    /// <summary>
    /// Each subclass defines what committing its edited value does.
    /// </summary>
    public abstract void Commit();

    public abstract object ObjectValue
    {
        get;
    }

    /// <summary>
    /// The setters here only store the value and raise no notification.
    /// </summary>
    public bool IsFocused
    {
        get
        {
            return isFocused;
        }

        set
        {
            isFocused = value;
        }
    }

    public bool ReadOnly
    {
        get
        {
            return readOnly;
        }

        set
        {
            readOnly = value;
        }
    }

    /// <summary>
    /// The address is kept as text and is not parsed or checked by this class.
    /// </summary>
    public string Address
    {
        get
        {
            return address;
        }

        set
        {
            address = value;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }

        set
        {
            description = value;
        }
    }
}
