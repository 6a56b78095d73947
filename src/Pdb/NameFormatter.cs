/// <summary>
/// Formats symbol names for lists of symbols.
/// </summary>
public static class NameFormatter
{
    public static string Format(string name, NameFormat format)
    {
        if (name == null)
        {
            return string.Empty;
        }
        if (format == NameFormat.Qualified)
        {
            int parameters = name.IndexOf('(');
            if (parameters > 0)
            {
                return name.Substring(0, parameters);
            }
        }
        return name;
    }
}
