/// <summary>
/// A lighting colour as four bytes: alpha, red, green and blue. Colour corrections change it in place.
/// </summary>
public sealed partial class ArgbColor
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

    public byte GetAlpha() => alpha;

    public byte GetRed() => red;

    public byte GetGreen() => green;

    public byte GetBlue() => blue;

    public void SetRed(byte value) => red = value;

    public void SetGreen(byte value) => green = value;

    public void SetBlue(byte value) => blue = value;
}
