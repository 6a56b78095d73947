/*
 * Turns a cubic Bézier, or a quadratic raised to cubic, into points lying within a tolerance of
 * the curve, and can list each point's parameter in a parallel collection. Flatten adds the start
 * point and then takes one of two routes. When the inner control points project in order onto the
 * chord, the adaptive FlattenCursor walks the curve; otherwise the curve is split in halves and
 * each piece is forward-differenced. It always ends with the exact end point at parameter 1.
 */
using System;
using System.Collections.Generic;
using System.Windows;

internal static class BezierFlattener
{
	/// <summary>
	/// Adds only the interior points of one piece, evenly spaced in parameter, and leaves the end
	/// points to the caller. Forward differencing makes each point cost a few additions.
	/// </summary>
	private static void FlattenByForwardDifferencing(Point[] points, double startParameter, double endParameter, double toleranceFactor, ICollection<Point> output, ICollection<double> parameters)
	{
		double dx0 = points[1].X - points[0].X;
		double dy0 = points[1].Y - points[0].Y;
		double dx1 = points[2].X - points[1].X;
		double dy1 = points[2].Y - points[1].Y;
		double dx2 = points[3].X - points[2].X;
		double dy2 = points[3].Y - points[2].Y;
		double ddx0 = dx1 - dx0;
		double ddy0 = dy1 - dy0;
		double ddx1 = dx2 - dx1;
		double ddy1 = dy2 - dy1;
		double dddx = ddx1 - ddx0;
		double dddy = ddy1 - ddy0;
		Vector chord = PointMath.Subtract(points[3], points[0]);
		double chordLength = chord.Length;
		double deviation;
		// Deviation is the larger distance of the two second differences from the chord line. When
		// the endpoints coincide, the distances of the inner control points from the start are
		// used instead.
		if (!DoubleMath.IsNearZero(chordLength))
		{
			double first = Math.Abs((ddx0 * chord.Y - ddy0 * chord.X) / chordLength);
			double second = Math.Abs((ddx1 * chord.Y - ddy1 * chord.X) / chordLength);
			deviation = Math.Max(0.0, Math.Max(first, second));
		}
		else
		{
			double first = PointMath.Distance(points[1], points[0]);
			double second = PointMath.Distance(points[2], points[0]);
			deviation = Math.Max(0.0, Math.Max(first, second));
		}
		// Halving the step cuts the error about fourfold, so levels counts base-4 digits. For
		// example, deviation 10 with factor 3 gives Log4(30) = 3, which is 8 steps.
		uint levels = 0u;
		if (deviation > 0.0)
		{
			double scaled = deviation * toleranceFactor;
			levels = (scaled < 2147483647.0) ? BezierFlattener.Log4((uint)(scaled + 0.5)) : BezierFlattener.Log4OfDouble(scaled);
		}
		int shift = -(int)levels;
		int shift2 = shift + shift;
		int shift3 = shift2 + shift;
		// With h = 2^-levels, stepX becomes 3·dx0·h + 3·ddx0·h² + dddx·h³, the first x difference,
		// and accelerationX becomes the second difference.
		double secondX = DoubleMath.ScaleByPowerOfTwo(3.0 * ddx0, shift2);
		double secondY = DoubleMath.ScaleByPowerOfTwo(3.0 * ddy0, shift2);
		double thirdX = DoubleMath.ScaleByPowerOfTwo(6.0 * dddx, shift3);
		double thirdY = DoubleMath.ScaleByPowerOfTwo(6.0 * dddy, shift3);
		double stepX = DoubleMath.ScaleByPowerOfTwo(3.0 * dx0, shift) + secondX + 0.16666666666666666 * thirdX;
		double stepY = DoubleMath.ScaleByPowerOfTwo(3.0 * dy0, shift) + secondY + 0.16666666666666666 * thirdY;
		double accelerationX = 2.0 * secondX + thirdX;
		double accelerationY = 2.0 * secondY + thirdY;
		double x = points[0].X;
		double y = points[0].Y;
		Point item = new Point(0.0, 0.0);
		int steps = 1 << (int)levels;
		double parameterStep = (steps > 0) ? ((endParameter - startParameter) / (double)steps) : 0.0;
		double parameter = startParameter;
		// Running from 1 to steps − 1 skips both ends, so with levels 0 nothing is added.
		for (int i = 1; i < steps; i++)
		{
			x += stepX;
			y += stepY;
			item.X = x;
			item.Y = y;
			output.Add(item);
			parameter += parameterStep;
			if (parameters != null)
			{
				parameters.Add(parameter);
			}
			stepX += accelerationX;
			stepY += accelerationY;
			accelerationX += thirdX;
			accelerationY += thirdY;
		}
	}

	/// <summary>
	/// Splits the cubic at t = 0.5 with de Casteljau's construction and recurses until depth
	/// reaches 0, then forward-differences both halves. The shared midpoint is added between the
	/// halves so the points stay in parameter order.
	/// </summary>
	private static void SubdivideAndFlatten(Point[] points, uint depth, double startParameter, double endParameter, double toleranceFactor, ICollection<Point> output, ICollection<double> parameters)
	{
		Point[] array = new Point[]
		{
			points[0],
			points[1],
			points[2],
			points[3]
		};
		Point[] array2 = new Point[4];
		Point[] left = array;
		Point[] right = array2;
		// The updates run from the highest index down so each midpoint reads points that are not
		// yet overwritten. right[0] ends as the curve point at t = 0.5.
		right[3] = left[3];
		left[3] = PointMath.Midpoint(left[3], left[2]);
		left[2] = PointMath.Midpoint(left[2], left[1]);
		left[1] = PointMath.Midpoint(left[1], left[0]);
		right[2] = left[3];
		left[3] = PointMath.Midpoint(left[3], left[2]);
		left[2] = PointMath.Midpoint(left[2], left[1]);
		right[1] = left[3];
		left[3] = PointMath.Midpoint(left[3], left[2]);
		right[0] = left[3];
		depth -= 1u;
		double middle = (startParameter + endParameter) * 0.5;
		if (depth > 0u)
		{
			BezierFlattener.SubdivideAndFlatten(left, depth, startParameter, middle, toleranceFactor, output, parameters);
			output.Add(right[0]);
			if (parameters != null)
			{
				parameters.Add(middle);
			}
			BezierFlattener.SubdivideAndFlatten(right, depth, middle, endParameter, toleranceFactor, output, parameters);
		}
		else
		{
			BezierFlattener.FlattenByForwardDifferencing(left, startParameter, middle, toleranceFactor, output, parameters);
			output.Add(right[0]);
			if (parameters != null)
			{
				parameters.Add(middle);
			}
			BezierFlattener.FlattenByForwardDifferencing(right, middle, endParameter, toleranceFactor, output, parameters);
		}
	}

	private static void EnsurePositiveTolerance(ref double tolerance)
	{
		if (tolerance <= 0.0)
		{
			tolerance = 0.25;
		}
	}

	public static void Flatten(Point[] points, double tolerance, ICollection<Point> output, bool skipFirstPoint, ICollection<double> parameters)
	{
		if (output == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105080455));
		}
		if (points == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105080466));
		}
		if (points.Length != 4)
		{
			throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105080473));
		}
		BezierFlattener.EnsurePositiveTolerance(ref tolerance);
		// skipFirstPoint lets chained segments avoid repeating their shared joint.
		if (!skipFirstPoint)
		{
			output.Add(points[0]);
			if (parameters != null)
			{
				parameters.Add(0.0);
			}
		}
		double num = 0.0;
		if (BezierFlattener.HasOrderedControlPoints(points, tolerance * tolerance))
		{
			FlattenCursor cursor = new FlattenCursor(points, tolerance, tolerance, true);
			Point item = default(Point);
			double val = 0.0;
			// The cursor's last step lands on t = 1 and returns false, so that computed point is
			// dropped and P3 is added exactly below.
			while (cursor.TryNextPoint(ref item, ref val))
			{
				output.Add(item);
				if (parameters != null)
				{
					parameters.Add(val);
				}
			}
		}
		else
		{
			// Depth is the base-8 digit count, minus one, of |(P1 − P0) + (P3 − P2)| / tolerance.
			// Tolerance 0.25 and length 20 give 80, which has three digits, so depth is 2 and four
			// quarter-curves are flattened.
			double num2 = points[3].X - points[2].X + points[1].X - points[0].X;
			double num3 = points[3].Y - points[2].Y + points[1].Y - points[0].Y;
			num = num3;
			double num4 = 1.0 / tolerance;
			uint num5 = BezierFlattener.Log8((uint)(DoubleMath.Hypotenuse(num2, num) * num4 + 0.5));
			if (num5 > 0u)
			{
				num5 -= 1u;
			}
			if (num5 > 0u)
			{
				BezierFlattener.SubdivideAndFlatten(points, num5, 0.0, 1.0, 0.75 * num4, output, parameters);
			}
			else
			{
				BezierFlattener.FlattenByForwardDifferencing(points, 0.0, 1.0, 0.75 * num4, output, parameters);
			}
		}
		output.Add(points[3]);
		if (parameters != null)
		{
			parameters.Add(1.0);
		}
	}

	public static void FlattenQuadratic(Point[] points, double tolerance, ICollection<Point> output, bool skipFirstPoint, ICollection<double> parameters)
	{
		if (output == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105080484));
		}
		if (points == null)
		{
			throw new ArgumentNullException(ResourceStringTable.GetString(105080499));
		}
		if (points.Length != 3)
		{
			throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105080510));
		}
		BezierFlattener.EnsurePositiveTolerance(ref tolerance);
		// This is degree elevation: inner points two thirds of the way from each end toward P1
		// trace the same curve at the same parameters.
		Point[] array = new Point[]
		{
			points[0],
			PointMath.Lerp(points[0], points[1], 0.6666666666666666),
			PointMath.Lerp(points[1], points[2], 0.3333333333333333),
			points[2]
		};
		BezierFlattener.Flatten(array, tolerance, output, skipFirstPoint, parameters);
	}

	/// <summary>
	/// True when the endpoints are farther apart than the given squared distance and P1 and P2
	/// project onto the chord between them, with P1 not past P2. For example, P0 (0,0), P3 (10,0),
	/// P1 (2,5) and P2 (8,5) give 20 ≤ 80 ≤ 100.
	/// </summary>
	private static bool HasOrderedControlPoints(Point[] points, double minimumLengthSquared)
	{
		double lengthSquared = PointMath.DistanceSquared(points[0], points[3]);
		if (lengthSquared <= minimumLengthSquared)
		{
			return false;
		}
		Vector chord = PointMath.Subtract(points[3], points[0]);
		Vector toFirst = PointMath.Subtract(points[1], points[0]);
		double first = PointMath.Dot(chord, toFirst);
		if (first < 0.0 || first > lengthSquared)
		{
			return false;
		}
		Vector toSecond = PointMath.Subtract(points[2], points[0]);
		double second = PointMath.Dot(chord, toSecond);
		if (second < 0.0 || second > lengthSquared)
		{
			return false;
		}
		if (first > second)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Counts divisions by 4 until the value is at most 1, so 100 gives 4.
	/// </summary>
	private static uint Log4OfDouble(double value)
	{
		uint num = 0u;
		while (value > 1.0)
		{
			value *= 0.25;
			num += 1u;
		}
		return num;
	}

	/// <summary>
	/// Gives the base-4 digit count: 3 gives 1 and 4 gives 2.
	/// </summary>
	private static uint Log4(uint value)
	{
		uint num = 0u;
		while (value > 0u)
		{
			value >>= 2;
			num += 1u;
		}
		return num;
	}

	/// <summary>
	/// Gives the base-8 digit count: 7 gives 1 and 80 gives 3.
	/// </summary>
	private static uint Log8(uint value)
	{
		uint num = 0u;
		while (value > 0u)
		{
			value >>= 3;
			num += 1u;
		}
		return num;
	}

	/// <summary>
	/// Walks the curve in power form: position plus linear·u + quadratic·u² + cubic·u³, with u
	/// running from 0 to 1 over the current step. It rescales the coefficients to halve or double
	/// the step, and remainingSteps counts steps of that size left.
	/// </summary>
	private sealed class FlattenCursor
	{
		internal FlattenCursor(Point[] points, double tolerance, double threshold, bool trackParameter)
		{
			this.remainingSteps = 1;
			this.parameterStep = 1.0;
			this.stepTolerance = 3.0 * tolerance;
			this.threshold = threshold;
			this.trackParameter = trackParameter;
			this.cubicX = -points[0].X + 3.0 * (points[1].X - points[2].X) + points[3].X;
			this.cubicY = -points[0].Y + 3.0 * (points[1].Y - points[2].Y) + points[3].Y;
			this.quadraticX = 3.0 * (points[0].X - 2.0 * points[1].X + points[2].X);
			this.quadraticY = 3.0 * (points[0].Y - 2.0 * points[1].Y + points[2].Y);
			this.linearX = 3.0 * (-points[0].X + points[1].X);
			this.linearY = 3.0 * (-points[0].Y + points[1].Y);
			this.currentX = points[0].X;
			this.currentY = points[0].Y;
		}

		/// <summary>
		/// Doubling the step scales the u³, u² and u terms by 8, 4 and 2, and HalveStep is the
		/// inverse.
		/// </summary>
		private void DoubleStep()
		{
			this.cubicX *= 8.0;
			this.cubicY *= 8.0;
			this.quadraticX *= 4.0;
			this.quadraticY *= 4.0;
			this.linearX += this.linearX;
			this.linearY += this.linearY;
			if (this.trackParameter)
			{
				this.parameterStep *= 2.0;
			}
			this.remainingSteps >>= 1;
		}

		private void HalveStep()
		{
			this.cubicX *= 0.125;
			this.cubicY *= 0.125;
			this.quadraticX *= 0.25;
			this.quadraticY *= 0.25;
			this.linearX *= 0.5;
			this.linearY *= 0.5;
			if (this.trackParameter)
			{
				this.parameterStep *= 0.5;
			}
			this.remainingSteps <<= 1;
		}

		/// <summary>
		/// Moves by one full step, then re-centres the polynomial on the new point. Linear is
		/// updated before quadratic because it needs the old quadratic value.
		/// </summary>
		private void Advance()
		{
			this.currentX += this.cubicX + this.quadraticX + this.linearX;
			this.currentY += this.cubicY + this.quadraticY + this.linearY;
			this.linearX += this.cubicX + this.cubicX + this.cubicX + this.quadraticX + this.quadraticX;
			this.linearY += this.cubicY + this.cubicY + this.cubicY + this.quadraticY + this.quadraticY;
			this.quadraticX += this.cubicX + this.cubicX + this.cubicX;
			this.quadraticY += this.cubicY + this.cubicY + this.cubicY;
			this.remainingSteps--;
			this.parameter += this.parameterStep;
		}

		/// <summary>
		/// (value, value2) is the step's chord turned a quarter turn. A step whose |dx| + |dy| is
		/// within threshold passes. Otherwise linear and quadratic + 2·linear, which are three
		/// times the step's inner control-point offsets, must have cross products with the chord
		/// within tolerance times |dx| + |dy|.
		/// </summary>
		private bool NeedsSmallerStep(double tolerance)
		{
			double value = -(this.cubicY + this.quadraticY + this.linearY);
			double value2 = this.cubicX + this.quadraticX + this.linearX;
			double num = Math.Abs(value) + Math.Abs(value2);
			if (num <= this.threshold)
			{
				return false;
			}
			num *= tolerance;
			if (Math.Abs(this.linearX * value + this.linearY * value2) <= num && Math.Abs((this.quadraticX + this.linearX + this.linearX) * value + (this.quadraticY + this.linearY + this.linearY) * value2) <= num)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Halves the step until it is flat. Only when an even count is left, so a doubled step
		/// still ends on the grid, it then doubles while more than one step remains and the step is
		/// within a quarter of the tolerance, since doubling roughly quadruples the deviation.
		/// Returns false after the step that reaches t = 1.
		/// </summary>
		internal bool TryNextPoint(ref Point point, ref double parameterValue)
		{
			while (this.NeedsSmallerStep(this.stepTolerance))
			{
				this.HalveStep();
			}
			if ((this.remainingSteps & 1) == 0)
			{
				while (this.remainingSteps > 1 && (this.remainingSteps & 1) == 0 && !this.NeedsSmallerStep(this.stepTolerance * 0.25))
				{
					this.DoubleStep();
				}
			}
			this.Advance();
			point.X = this.currentX;
			point.Y = this.currentY;
			parameterValue = this.parameter;
			return this.remainingSteps != 0;
		}

		private double cubicX;

		private double cubicY;

		private double quadraticX;

		private double quadraticY;

		private double linearX;

		private double linearY;

		private readonly double threshold;

		private readonly bool trackParameter;

		private double parameterStep;

		private double currentX;

		private double currentY;

		private readonly double stepTolerance;

		/// <summary>
		/// Becomes zero once the end of the curve is reached.
		/// </summary>
		private int remainingSteps;

		private double parameter;
	}
}
