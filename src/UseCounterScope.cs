/// <summary>
///     Counts a use of the given object while alive and releases the object when its last use ends.
/// </summary>
internal sealed class UseCounterScope : DisposableEventSource
{
    private readonly App.UsageCounter counter;

    public UseCounterScope(App.UsageCounter counter)
    {
        this.counter = counter;
        // Construction counts the use at once, so each scope must be disposed exactly once to keep
        // UseCount balanced.
        this.counter.UseCount++;
    }

    /// <inheritdoc />
    protected override void OnDisposing()
    {
        counter.UseCount--;
        // Release runs only when this disposal brings the shared count to zero, that is, after the
        // last scope ends.
        if (counter.UseCount == 0)
            counter.Release();
    }
}
