public sealed partial class GeometryAnimation2 : GeometryAnimation
{
	private string[] segments;

	private double[] fromValues;

	private double[] toValues;

	private double[] deltas;

	public GeometryAnimation2(string from, string to)
		: this()
	{
		From = System.Windows.Media.Geometry.Parse(from);
		To = System.Windows.Media.Geometry.Parse(to);
	}

	public GeometryAnimation2(System.Windows.Media.Geometry from, System.Windows.Media.Geometry to)
		: this()
	{
		From = from;
		To = to;
	}

	public GeometryAnimation2(System.Windows.Media.Geometry from, System.Windows.Media.Geometry to, System.Windows.Duration duration)
		: this()
	{
		From = from;
		To = to;
		base.Duration = duration;
	}

	public GeometryAnimation2(System.Windows.Media.Geometry from, System.Windows.Media.Geometry to, System.Windows.Duration duration, System.Windows.Media.Animation.FillBehavior fillBehavior)
		: this()
	{
		From = from;
		To = to;
		base.Duration = duration;
		base.FillBehavior = fillBehavior;
	}

	public static readonly System.Windows.DependencyProperty FromProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105102830), typeof(System.Windows.Media.Geometry), typeof(GeometryAnimation2), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnFromChanged)));

	public static readonly System.Windows.DependencyProperty ToProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105096298), typeof(System.Windows.Media.Geometry), typeof(GeometryAnimation2), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnToChanged)));

	public static readonly System.Windows.DependencyProperty EasingFunctionProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105061131), typeof(System.Windows.Media.Animation.IEasingFunction), typeof(GeometryAnimation2), new System.Windows.PropertyMetadata((object)null));

	private void ComputeDeltas()
	{
		if (fromValues == null || toValues == null || fromValues.Length != toValues.Length)
		{
			return;
		}
		deltas = new double[fromValues.Length];
		for (int index = 0; index < fromValues.Length; index++)
		{
			deltas[index] = toValues[index] - fromValues[index];
		}
	}

	public GeometryAnimation2 CopyAnimation()
	{
		return (GeometryAnimation2)Copy();
	}

	protected override System.Windows.Freezable CreateInstanceCore()
	{
		return new GeometryAnimation2();
	}

	protected override System.Windows.Media.Geometry Combine(System.Windows.Media.Geometry from, System.Windows.Media.Geometry to, System.Windows.Media.Animation.AnimationClock clock)
	{
		if (deltas == null)
		{
			if (fromValues == null)
			{
				AnimationHelper.ExtractNumbers(from.ToString(System.Globalization.CultureInfo.InvariantCulture), out fromValues);
			}
			if (toValues == null)
			{
				string text = to.ToString(System.Globalization.CultureInfo.InvariantCulture);
				AnimationHelper.ExtractNumbers(text, out toValues);
				segments = System.Text.RegularExpressions.Regex.Split(text, ResourceStringTable.GetString(105061148));
			}
			ComputeDeltas();
		}
		if (deltas == null)
		{
			return from;
		}
		double progress = clock.CurrentProgress.Value;
		System.Windows.Media.Animation.IEasingFunction easingFunction = EasingFunction;
		if (easingFunction != null)
		{
			progress = easingFunction.Ease(progress);
		}
		double[] offsets = new double[deltas.Length];
		if (GetIsCumulative())
		{
			int? currentIteration = clock.CurrentIteration;
			double iterations = ((!currentIteration.HasValue) ? ((int?)null) : new int?(currentIteration.GetValueOrDefault() - 1)).Value;
			if (iterations > 0.0)
			{
				offsets = new double[deltas.Length];
				for (int i = 0; i < deltas.Length; i++)
				{
					offsets[i] = deltas[i] * iterations;
				}
			}
		}
		double[] values = new double[deltas.Length];
		for (int i = 0; i < deltas.Length; i++)
		{
			values[i] = offsets[i] + fromValues[i] + deltas[i] * progress;
		}
		return AnimationHelper.BuildPathGeometry(segments, values);
	}

	private static void OnFromChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
	{
		GeometryAnimation2 animation = (GeometryAnimation2)d;
		System.Windows.Media.Geometry geometry = e.NewValue as System.Windows.Media.Geometry;
		if (geometry != null)
		{
			AnimationHelper.ExtractNumbers(geometry.ToString(System.Globalization.CultureInfo.InvariantCulture), out animation.fromValues);
			animation.ComputeDeltas();
		}
	}

	public System.Windows.Media.Geometry From
	{
		get
		{
			return (System.Windows.Media.Geometry)GetValue(FromProperty);
		}
		set
		{
			SetValue(FromProperty, value);
		}
	}

	private static void OnToChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
	{
		GeometryAnimation2 animation = (GeometryAnimation2)d;
		System.Windows.Media.Geometry geometry = e.NewValue as System.Windows.Media.Geometry;
		if (geometry != null)
		{
			string text = geometry.ToString(System.Globalization.CultureInfo.InvariantCulture);
			AnimationHelper.ExtractNumbers(text, out animation.toValues);
			animation.segments = System.Text.RegularExpressions.Regex.Split(text, ResourceStringTable.GetString(105061148));
			animation.ComputeDeltas();
		}
	}

	public System.Windows.Media.Geometry To
	{
		get
		{
			return (System.Windows.Media.Geometry)GetValue(ToProperty);
		}
		set
		{
			SetValue(ToProperty, value);
		}
	}

	public System.Windows.Media.Animation.IEasingFunction EasingFunction
	{
		get
		{
			return (System.Windows.Media.Animation.IEasingFunction)GetValue(EasingFunctionProperty);
		}
		set
		{
			SetValue(EasingFunctionProperty, value);
		}
	}

	public bool GetIsCumulative()
	{
		return (bool)GetValue(System.Windows.Media.Animation.AnimationTimeline.IsCumulativeProperty);
	}

	public void SetIsCumulative(bool value)
	{
		SetValue(System.Windows.Media.Animation.AnimationTimeline.IsCumulativeProperty, DefaultValues.Box(value));
	}
}
