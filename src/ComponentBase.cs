/*
 * A timed component that works on a host of type T. The holder asks CanAttach before it stores
 * the component, calls Attach when it is stored and Detach when it is removed.
 */
public interface ComponentBase<T> : IComponent
{
    bool CanAttach(T target);

    void Attach(T target);

    void Detach(T target);
}
