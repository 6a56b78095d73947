using System.Drawing;

/// <summary>
/// The colour a keyboard key is lit with, packed as the lighting library takes it: red in the low
/// byte, then green, then blue.
/// </summary>
public readonly struct KeyAction
{
    private readonly uint value;

    public KeyAction(Color color)
    {
        value = (uint)(color.R | (color.G << 8) | (color.B << 16));
    }
}
