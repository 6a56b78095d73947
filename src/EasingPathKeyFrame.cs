using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

public sealed partial class EasingPathKeyFrame : GeometryKeyFrame
{
    public EasingPathKeyFrame()
    {
    }

    public EasingPathKeyFrame(Geometry geometry, KeyTime keyTime, IEasingFunction easingFunction) : base(geometry, keyTime)
    {
        EasingFunction = easingFunction;
    }

    public static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register(
        ResourceStringTable.GetString(105061131),
        typeof(IEasingFunction),
        typeof(EasingPathKeyFrame),
        new PropertyMetadata(null));

    protected override Freezable CreateInstanceCore()
    {
        return new EasingPathKeyFrame();
    }

    protected override double[] InterpolateValueCore(double[] baseValues, double progress)
    {
        IEasingFunction easingFunction = EasingFunction;
        if (easingFunction != null)
        {
            progress = easingFunction.Ease(progress);
        }
        if (DoubleMath.IsNearZero(progress))
        {
            return baseValues;
        }
        if (DoubleMath.IsApproxEqual(progress, 1d))
        {
            return PathValues;
        }
        return AnimationHelper.InterpolateValues(baseValues, PathValues, progress);
    }

    public IEasingFunction EasingFunction
    {
        get
        {
            return (IEasingFunction)GetValue(EasingFunctionProperty);
        }
        set
        {
            SetValue(EasingFunctionProperty, value);
        }
    }
}
