/*
 * One entry of a parsed identifier file: the entry's key, which is its position number, and the
 * relative save path it names.
 */
internal sealed class PropertyEnumeratorEntry
{
    private readonly string key;

    private readonly string value;

    public PropertyEnumeratorEntry(string key, string value)
    {
        this.key = key;
        this.value = value;
    }

    /// <summary>
    /// The key read as a number; a key that is not a number counts as -1.
    /// </summary>
    public int GetIndex()
    {
        return int.TryParse(key, out int index) ? index : -1;
    }

    public string GetValue()
    {
        return value;
    }
}
