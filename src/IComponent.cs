/*
 * A timed component (a lighting effect) as the timer sees it: it advances by elapsed seconds and
 * reports when it is finished, after which its holder drops it.
 */
public interface IComponent
{
    void Update(float elapsed);

    bool IsFinished();
}
