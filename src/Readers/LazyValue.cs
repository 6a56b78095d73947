using System;

/// <summary>
/// Builds its value on the first read from a factory that receives the given context, then keeps
/// it; setting Value replaces it without running the factory.
/// </summary>
public sealed class LazyValue<T, TContext> where TContext : class
{
    private readonly TContext context;

    private readonly Func<TContext, T> factory;

    private bool hasValue;

    private T value;

    public LazyValue(TContext context, Func<TContext, T> factory)
    {
        this.context = context;
        this.factory = factory;
    }

    public T Value
    {
        get
        {
            if (!hasValue)
            {
                value = factory(context);
                hasValue = true;
            }
            return value;
        }
        set
        {
            this.value = value;
            hasValue = true;
        }
    }
}
