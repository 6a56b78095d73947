using System;
using System.Windows;

internal static class DependencyExtensions
{
	/// <summary>
	/// Returns null unless the element is a DependencyObject whose attached effect is owned by that
	/// same object, so an effect inherited from elsewhere is not returned.
	/// </summary>
	public static GeometryEffect FindGeometryEffect(this Element element)
	{
		DependencyObject dependencyObject = (object)element as DependencyObject;
		if (dependencyObject == null)
		{
			return null;
		}
		GeometryEffect geometryEffect = GeometryEffect.GetGeometryEffect(dependencyObject);
		if (geometryEffect == null || !dependencyObject.Equals(geometryEffect.GetOwner()))
		{
			return null;
		}
		return geometryEffect;
	}

	/// <summary>
	/// A missing stroke, or a thickness that is NaN or infinite, gives 0. Otherwise the result is
	/// half the absolute thickness, so -3 gives 1.5.
	/// </summary>
	public static double GetHalfMagnitude(this Element element)
	{
		if (element.GetStroke() != null)
		{
			double num = element.GetStrokeThickness();
			if (!double.IsNaN(num) && !double.IsInfinity(num))
			{
				return Math.Abs(num) / 2.0;
			}
		}
		return 0.0;
	}
}
