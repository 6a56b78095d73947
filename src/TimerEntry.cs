/*
 * One component held by a TimerCollection with the DateTime ticks of its last update; a negative
 * value means it has not been updated yet.
 */
public sealed class TimerEntry
{
    private readonly IComponent component;
    private long lastTick;

    public TimerEntry(IComponent component, long lastTick)
    {
        this.component = component;
        this.lastTick = lastTick;
    }

    public IComponent GetComponent() => component;

    public long GetLastTick() => lastTick;

    public void SetLastTick(long value) => lastTick = value;
}
