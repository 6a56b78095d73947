/// <summary>
/// Where a resolved address lies: inside a loaded module or in dynamically allocated memory.
/// </summary>
public enum Flag
{
    Module,
    Dynamic,
}
