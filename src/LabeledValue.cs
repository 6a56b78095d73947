/// <summary>
/// Immutable pair of a display text and a Flag icon.
/// </summary>
public readonly struct LabeledValue
{
    public readonly string Text;
    public readonly Flag Icon;

    public LabeledValue(string text, Flag icon)
    {
        Text = text;
        Icon = icon;
    }
}
