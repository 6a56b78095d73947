/// <summary>
/// A block of symbol records (a module's symbol stream); GetContext gives the stream over it.
/// </summary>
public sealed class CodeBlock2
{
    private readonly IBinaryStream context;

    public CodeBlock2(IBinaryStream context)
    {
        this.context = context;
    }

    public IBinaryStream GetContext()
    {
        return context;
    }
}
