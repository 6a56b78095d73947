/// <summary>
/// Formatter settings that IntegerFormatter reads when it writes a small hexadecimal value (0 to
/// 9) as a plain digit: GetPath is the text put before that digit and GetPrefix the text put after
/// it. Either may be null or empty for none.
/// </summary>
internal sealed class ProfileSettings
{
    private readonly string _smallValuePrefix;
    private readonly string _smallValueSuffix;

    public ProfileSettings(string smallValuePrefix, string smallValueSuffix)
    {
        _smallValuePrefix = smallValuePrefix;
        _smallValueSuffix = smallValueSuffix;
    }

    public string GetPath()
    {
        return _smallValuePrefix;
    }

    public string GetPrefix()
    {
        return _smallValueSuffix;
    }
}
