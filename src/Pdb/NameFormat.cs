/// <summary>
/// How NameFormatter gives a symbol name: FullName as stored, Qualified without its parameter
/// list.
/// </summary>
public enum NameFormat
{
    FullName,
    Qualified,
}
