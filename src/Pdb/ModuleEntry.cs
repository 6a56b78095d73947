/// <summary>
/// A symbol of a loaded module: its name, its address in the process and its size.
/// </summary>
public record struct ModuleEntry
{
    public string Name { get; set; }

    public long ImageBase { get; set; }

    public int Size { get; set; }

    public override string ToString()
    {
        return Name;
    }
}
