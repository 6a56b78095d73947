/// <summary>
/// A module's build information (S_BUILDINFO): the id of its LF_BUILDINFO record.
/// </summary>
public sealed class DataItemReader : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_BUILDINFO };

    private PrimitiveType id;

    public PrimitiveType GetId() => id;

    public static DataItemReader Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        DataItemReader result = new DataItemReader();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.id = PrimitiveType.FromToken(stream);
        return result;
    }
}
