/*
 * A shape whose drawing settings can be read and changed without knowing its type
 * (GeometryShape): fill, stretch, stroke and stroke thickness.
 */
using System.Windows.Media;

public interface IEffectHost
{
    Brush GetFill();

    void SetFill(Brush value);

    Stretch GetStretch();

    void SetStretch(Stretch value);

    Brush GetStroke();

    void SetStroke(Brush value);

    double GetStrokeThickness();

    void SetStrokeThickness(double value);
}
