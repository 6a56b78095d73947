/*
 * Blends linearly from a start colour to an end colour. It caches each channel's start-minus-end
 * difference whenever either endpoint changes, so Interpolate only multiplies and subtracts.
 */
using System.Windows.Media;

public sealed class ColorInterpolator : Interpolatable<Color>
{
	private Color startColor;

	private Color endColor;

	/// <summary>
	/// Signed channel differences in A, R, G, B order, recomputed by either property setter.
	/// </summary>
	private readonly int[] deltas = new int[4];

	public ColorInterpolator()
	{
	}

	public Color StartColor
	{
		get
		{
			return startColor;
		}
		set
		{
			startColor = value;
			UpdateDeltas();
		}
	}

	public Color EndColor
	{
		get
		{
			return endColor;
		}
		set
		{
			endColor = value;
			UpdateDeltas();
		}
	}

	private void UpdateDeltas()
	{
		deltas[0] = startColor.A - endColor.A;
		deltas[1] = startColor.R - endColor.R;
		deltas[2] = startColor.G - endColor.G;
		deltas[3] = startColor.B - endColor.B;
	}

	public Color Interpolate(double x)
	{
		// Any x outside the closed range 0 to 1 yields default(Color), which has every channel at
		// zero.
		if (x < 0.0 || x > 1.0)
		{
			return default(Color);
		}
		// Example: start R 200, end R 100 gives delta 100; at x = 0.25 the result is 200 - 25 =
		// 175. The byte cast truncates fractions.
		return Color.FromArgb((byte)(startColor.A - deltas[0] * x), (byte)(startColor.R - deltas[1] * x), (byte)(startColor.G - deltas[2] * x), (byte)(startColor.B - deltas[3] * x));
	}
}
