using App;

/// <summary>
/// The colour one LED gets in a refresh.
/// </summary>
public sealed class ItemState
{
    private readonly Fragment fragment;
    private readonly ArgbColor color;

    public ItemState(Fragment fragment, ArgbColor color)
    {
        this.fragment = fragment;
        this.color = color;
    }

    public Fragment GetFragment() => fragment;

    public ArgbColor GetColor() => color;
}
