/// <summary>
/// Immutable triple of id, key and value, all fixed by the constructor.
/// </summary>
internal sealed class ImportEntry {
    internal readonly int Id;
    internal readonly string Key;
    internal readonly string Value;

    internal ImportEntry(int id, string key, string value) {
        Id = id;
        Key = key;
        Value = value;
    }
}
