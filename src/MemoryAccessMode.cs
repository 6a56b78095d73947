/// <summary>
/// Kinds of memory access, with conditional variants, combined read-write forms, and a separate
/// no-access value besides None.
/// </summary>
public enum MemoryAccessMode
{
    None,
    Read,
    CondRead,
    Write,
    CondWrite,
    ReadWrite,
    ReadCondWrite,
    NoMemAccess,
}
