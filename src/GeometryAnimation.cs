/*
 * Base of the path-morph animations: animates a Geometry property and hands the origin, the
 * destination and the clock to Combine, which builds the geometry of the current moment.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Animation;

public abstract class GeometryAnimation : AnimationTimeline
{
	public override Type TargetPropertyType => typeof(Geometry);

	public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
	{
		return Combine((Geometry)defaultOriginValue, (Geometry)defaultDestinationValue, animationClock);
	}

	protected abstract Geometry Combine(Geometry from, Geometry to, AnimationClock clock);

	public GeometryAnimation Copy()
	{
		return (GeometryAnimation)Clone();
	}
}

public sealed partial class GeometryAnimation2
{
	public GeometryAnimation2()
	{
	}
}
