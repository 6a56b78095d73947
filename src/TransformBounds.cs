using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal sealed class TransformBounds
{
    internal App.Fragment Transform;

    internal double MinX;

    internal double MinY;

    internal double MaxX;

    internal double MaxY;
}
