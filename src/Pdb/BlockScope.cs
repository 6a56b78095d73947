/// <summary>
/// A block scope (S_BLOCK32) inside a managed method, as a scope of its item source.
/// </summary>
public sealed class BlockScope : ScopeBase
{
    private readonly RecordSnapshot block;

    public BlockScope(RecordSnapshot block)
    {
        this.block = block;
    }

    public RecordSnapshot GetBlock()
    {
        return block;
    }
}
