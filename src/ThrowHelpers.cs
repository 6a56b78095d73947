/*
 * Throw helpers: each throws one fixed exception and never returns.
 */
using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Each helper throws one fixed exception and never returns, as [DoesNotReturn] tells nullable flow
/// analysis. Some name ids are shared: ThrowArgumentNull5 and ThrowOutOfRange1 use the same one,
/// and so do ThrowArgumentNull2 and ThrowOutOfRange13.
/// </summary>
internal static class ThrowHelpers
{
	[DoesNotReturn]
	internal static void ThrowArgumentException()
	{
		throw new ArgumentException();
	}

	[DoesNotReturn]
	internal static void ThrowInvalidOperation()
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// The single string passed to ArgumentNullException is the parameter name, not the message, so
	/// the framework supplies the message text.
	/// </summary>
	[DoesNotReturn]
	internal static void ThrowArgumentNull1()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105062476));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull2()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105042978));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull3()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105062493));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull4()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105062510));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull5()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105045419));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull6()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105112490));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull7()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105062520));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull8()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105063305));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull9()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105063317));
	}

	[DoesNotReturn]
	internal static void ThrowArgumentNull10()
	{
		throw new ArgumentNullException(ResourceStringTable.GetString(105063330));
	}

	/// <summary>
	/// The out-of-range helpers also pass only a parameter name, so their message is the framework
	/// default for ArgumentOutOfRangeException.
	/// </summary>
	[DoesNotReturn]
	internal static void ThrowOutOfRange1()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105045419));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange2()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063343));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange3()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063355));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange4()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063367));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange5()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063376));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange6()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063394));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange7()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063419));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange8()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063178));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange9()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063195));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange10()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063206));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange11()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063220));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange12()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105063239));
	}

	[DoesNotReturn]
	internal static void ThrowOutOfRange13()
	{
		throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105042978));
	}
}
