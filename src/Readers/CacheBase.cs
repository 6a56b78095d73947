/// <summary>
/// Common base of the lazy holders (ThreadSafeLazy, LazyCache); it declares nothing itself.
/// </summary>
public abstract class CacheBase<T>
{
}

/// <summary>
/// Marks a holder whose cached values can be released; it declares nothing itself.
/// </summary>
public interface ICacheControl
{
}
