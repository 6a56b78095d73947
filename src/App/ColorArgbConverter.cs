using System.Windows.Media;

namespace App
{
    /// <summary>
    /// Packs a colour into the 32-bit ARGB value GDI+ takes (alpha in the top byte).
    /// </summary>
    internal static class ColorArgbConverter
    {
        public static int ToArgb(Color color)
        {
            return (color.A << 24) | (color.R << 16) | (color.G << 8) | color.B;
        }
    }
}
