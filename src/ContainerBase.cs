/*
 * A lighting device that screen elements attach to as layers. Contains attaches the element and
 * tells whether it was newly attached; ContainsLegacy detaches it and tells whether it was
 * attached.
 */
public abstract class ContainerBase
{
    public abstract bool Contains(ScreenElement element);

    public abstract bool ContainsLegacy(ScreenElement element);
}
