/*
 * The stroke settings a geometry source reads from the shape it builds for (GeometryShape): the
 * stroke thickness insets the layout bounds by half of itself while a stroke brush is set.
 */
using System.Windows.Media;

public interface Element
{
    Stretch GetStretch();

    Brush GetStroke();

    double GetStrokeThickness();
}
