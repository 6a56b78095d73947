using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using App;

internal sealed class IndexState
{
    public int Offset;

    public int Length;

    /// <summary>
    /// Starts at -1 rather than the default 0 that the other fields get.
    /// </summary>
    public int CurrentIndex = -1;

    public int Depth;

    public IndexState() {
    }
}
