/// <summary>Holds a value together with its event id and message.</summary>
/// <typeparam name="T0">The type of the held value.</typeparam>
public sealed class ErrorRecord<T0> : ResultFactory
{
    /// <summary>
    /// All three fields hold their defaults until set: a default event id, default T0 and a null
    /// message.
    /// </summary>
    private EventID mContext;
    private T0 mValue;
    private string mMessage;

    /// <summary>
    /// The accessors store and return values as given, with no checks.
    /// </summary>
    public EventID GetContext() => mContext;

    public void SetContext(EventID context)
    {
        mContext = context;
    }

    public T0 GetValue() => mValue;

    public void SetValue(T0 value)
    {
        mValue = value;
    }

    /// <summary>Gets or sets the message associated to the held value.</summary>
    public string Message
    {
        get => mMessage;
        set => mMessage = value;
    }
}
