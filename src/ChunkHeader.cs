/// <summary>
/// How IntegerFormatter writes one kind of number: the base (GetKind), the text before and after
/// the digits (PrimaryText, SecondaryText), the digit group size and the separator between groups
/// (Weight, Label), uppercase hex letters (IsEnabled), a zero before a hex number that would start
/// with a letter (IsReadOnly), padding to the full width of the type (IsExpanded) and plain digits
/// for hex values 0 to 9 (IsVisible).
/// </summary>
internal readonly struct ChunkHeader
{
    private readonly DisplayMode _kind;

    public ChunkHeader(DisplayMode kind, string primaryText, string secondaryText, int weight, string label, bool isEnabled, bool isReadOnly, bool isExpanded, bool isVisible)
    {
        _kind = kind;
        PrimaryText = primaryText;
        SecondaryText = secondaryText;
        Weight = weight;
        Label = label;
        IsEnabled = isEnabled;
        IsReadOnly = isReadOnly;
        IsExpanded = isExpanded;
        IsVisible = isVisible;
    }

    public string PrimaryText { get; }

    public string SecondaryText { get; }

    public int Weight { get; }

    public string Label { get; }

    public bool IsEnabled { get; }

    public bool IsReadOnly { get; }

    public bool IsExpanded { get; }

    public bool IsVisible { get; }

    public DisplayMode GetKind()
    {
        return _kind;
    }
}
