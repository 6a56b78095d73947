/// <summary>
/// Narrows Apply's untyped values to T with as-casts, so values of any other type reach ApplyTyped
/// as null.
/// </summary>
public abstract class TypedMapper<T> : MapperBase
	where T : class
{
	protected virtual void ApplyTyped(T? oldValue, T? newValue)
	{
	}

	internal sealed override void Apply(object? oldValue, object? newValue)
	{
		base.Apply(oldValue, newValue);
		ApplyTyped(oldValue as T, newValue as T);
	}

	public T GetItem()
	{
		return (T)GetValue();
	}
}
