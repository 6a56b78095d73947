/// <summary>
/// One bucket of a symbol hash table: the hash records from Start up to End (exclusive).
/// </summary>
public struct LookupEntry
{
    public int Start;

    public int End;
}
