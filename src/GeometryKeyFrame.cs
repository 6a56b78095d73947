/*
 * Base key frame for geometry animation: a Freezable with KeyTime and Value dependency properties.
 * It also keeps a cached array of the numbers found in the geometry's invariant-culture text.
 * Subclasses supply the interpolation over those numbers, and Interpolate checks the progress
 * range first.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

public abstract class GeometryKeyFrame : Freezable, IKeyFrame
{
	/// <summary>
	/// Recomputed from Value's invariant-culture string whenever Value changes, so it follows the
	/// current geometry.
	/// </summary>
	internal double[] PathValues;

	public static readonly DependencyProperty KeyTimeProperty = DependencyProperty.Register(ResourceStringTable.GetString(105074867), typeof(KeyTime), typeof(GeometryKeyFrame), new PropertyMetadata((object)KeyTime.Uniform));

	public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(ResourceStringTable.GetString(105036954), typeof(Geometry), typeof(GeometryKeyFrame), new PropertyMetadata((object)null, OnValueChanged));

	public KeyTime KeyTime
	{
		get
		{
			return (KeyTime)GetValue(KeyTimeProperty);
		}
		set
		{
			SetValue(KeyTimeProperty, value);
		}
	}

	object IKeyFrame.Value
	{
		get
		{
			return Value;
		}
		set
		{
			// A value that is not a Geometry throws InvalidCastException here.
			Value = (Geometry)value;
		}
	}

	public Geometry Value
	{
		get
		{
			return (Geometry)GetValue(ValueProperty);
		}
		set
		{
			SetValue(ValueProperty, value);
		}
	}

	protected GeometryKeyFrame()
	{
	}

	protected GeometryKeyFrame(Geometry value)
	{
		// The numbers are extracted before Value is set. Setting Value then also triggers
		// OnValueChanged, which extracts them again from the same geometry.
		AnimationHelper.ExtractNumbers(value.ToString(CultureInfo.InvariantCulture), out double[] array);
		PathValues = array;
		Value = value;
	}

	protected GeometryKeyFrame(Geometry value, KeyTime keyTime)
		: this(value)
	{
		KeyTime = keyTime;
	}

	private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
	{
		GeometryKeyFrame keyFrame = (GeometryKeyFrame)sender;
		AnimationHelper.ExtractNumbers(((Geometry)eventArgs.NewValue).ToString(CultureInfo.InvariantCulture), out double[] array);
		keyFrame.PathValues = array;
	}

	protected abstract double[] InterpolateValueCore(double[] points, double progress);

	public double[] Interpolate(double[] points, double progress)
	{
		// Progress must lie in [0, 1], endpoints included. For example, 1.0 is interpolated, while
		// 1.01 throws.
		if (!(progress < 0.0) && !(progress > 1.0))
		{
			return InterpolateValueCore(points, progress);
		}
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105074877));
	}
}
