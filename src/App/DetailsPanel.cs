/*
 * A scroll viewer for a details view; with IsInertiaEnabled, touch panning scrolls it on with
 * inertia.
 */
using System.Windows.Controls;

namespace App
{
    public class DetailsPanel : ScrollViewer
    {
        public bool IsInertiaEnabled
        {
            get => PanningMode != PanningMode.None;
            set => PanningMode = value ? PanningMode.VerticalOnly : PanningMode.None;
        }
    }
}
