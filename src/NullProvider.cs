/// <summary>
/// Factory whose Create method always returns null instead of an instance.
/// </summary>
internal sealed class NullProvider
{
    public static NullProvider Create()
    {
        return null;
    }
}
