public partial struct NativeTextValue
{
    /// <summary>
    /// How a name's bytes are encoded: None decodes as UTF-8, Unicode as UTF-16.
    /// </summary>
    public enum HexValueFlags
    {
        None,
        Unicode
    }
}
