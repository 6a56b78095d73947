/*
 * Thin helpers that pass a factory delegate, plus an optional class-typed context for it, straight
 * to the ThreadSafeLazy, Lazy or LazyValue constructor.
 */
using System;

public static class LazyFactory
{
	public static ThreadSafeLazy<T> CreateLazy<T>(Func<T> factory)
	{
		return new ThreadSafeLazy<T>(factory);
	}

	public static Lazy<T> CreateCachedLazy<T>(Func<T> factory)
	{
		return new Lazy<T>(factory);
	}

	public static LazyValue<T, ContextType> CreateWithContext<T, ContextType>(ContextType context, Func<ContextType, T> factory) where ContextType : class
	{
		return new LazyValue<T, ContextType>(context, factory);
	}
}
