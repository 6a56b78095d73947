/// <summary>
/// A lighting colour as four bytes: alpha, red, green and blue.
/// </summary>
public partial struct ArgbColor
{
    private byte alpha;

    private byte red;

    private byte green;

    private byte blue;

    public ArgbColor(byte a, byte r, byte g, byte b)
    {
        alpha = a;
        red = r;
        green = g;
        blue = b;
    }

    public readonly byte GetAlpha() => alpha;

    public readonly byte GetRed() => red;

    public readonly byte GetGreen() => green;

    public readonly byte GetBlue() => blue;
}
