/*
 * How a ToastWindow2 enters and leaves: sliding up from the bottom edge of the work area (Top),
 * in from its right edge (Right), fading (Fade), or appearing in place (Bottom).
 */
namespace App;

public enum ToastAnimation
{
    Bottom,
    Right,
    Top,
    Fade
}
