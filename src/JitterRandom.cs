/*
 * The seeded random numbers of JitterEffect: the same seed gives the same numbers, so an outline
 * rebuilt from the same seed jitters the same way every time.
 */
using System;

internal sealed class JitterRandom
{
	private readonly Random random;

	public JitterRandom(long seed)
	{
		random = new Random(unchecked((int)(seed ^ (seed >> 32))));
	}

	/// <summary>
	/// Any value from min to max, all equally likely.
	/// </summary>
	public double NextUniform(double min, double max)
	{
		return min + (max - min) * random.NextDouble();
	}

	/// <summary>
	/// A value from min to max that lies more often near the middle than near the ends: the mean
	/// of two uniform values (a triangular distribution peaking at the midpoint).
	/// </summary>
	public double NextCentered(double min, double max)
	{
		return (NextUniform(min, max) + NextUniform(min, max)) / 2.0;
	}
}
