/// <summary>
/// Base of the C13 debug subsections: keeps the subsection kind it was read for, as ContentOwner
/// does for type records.
/// </summary>
public class ContentHolder
{
    private Signature content;

    public Signature GetContent()
    {
        return content;
    }

    protected void SetContent(Signature value)
    {
        content = value;
    }
}
