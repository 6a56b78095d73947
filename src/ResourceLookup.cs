/// <summary>
/// Abstract lookup of named resources by entry or by reader. IsEmpty returns true when a name's
/// reader yields no first row and disposes the reader either way.
/// </summary>
internal abstract class ResourceLookup
{
    internal abstract void Initialize();

    public abstract NamedResource OpenEntry(string name);

    public abstract Reader OpenReader(string name);

    public bool IsEmpty(string name)
    {
        using (Reader reader = OpenReader(name))
        {
            return !reader.Read();
        }
    }
}
