/// <summary>
/// Base of the CodeView type records: keeps the leaf kind the record was read for.
/// </summary>
public class ContentOwner
{
    private RecordKind2 content;

    public RecordKind2 GetContent()
    {
        return content;
    }

    protected void SetContent(RecordKind2 value)
    {
        content = value;
    }
}
