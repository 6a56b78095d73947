/// <summary>
/// A source file of a symbol reader: the reader and the file's key.
/// </summary>
public sealed class GameRecord
{
    private readonly ContainerReader owner;
    private readonly OperandRecord key;

    internal GameRecord(ContainerReader owner, OperandRecord key)
    {
        this.owner = owner;
        this.key = key;
    }

    public ContainerReader GetOwner()
    {
        return owner;
    }

    public OperandRecord GetKey()
    {
        return key;
    }

    public string Name => key.Name;
}
