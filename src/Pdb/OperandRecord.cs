/// <summary>
/// A source file of the symbol file, by its name; the key of the reader's source file records.
/// </summary>
public sealed class OperandRecord
{
    private readonly string name;

    public OperandRecord(string name)
    {
        this.name = name;
    }

    public string Name => name;

    public override bool Equals(object obj)
    {
        return obj is OperandRecord other && string.Equals(name, other.name, System.StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
        return System.StringComparer.OrdinalIgnoreCase.GetHashCode(name ?? string.Empty);
    }

    public override string ToString()
    {
        return name;
    }
}
