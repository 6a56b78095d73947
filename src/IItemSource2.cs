/*
 * Something that carries timed components (effects) for a host of type T: it lists them, adds and
 * removes them, and advances all of them by one tick.
 */
using System.Collections.Generic;

public interface IItemSource2<T>
{
    IList<ComponentBase<T>> GetComponents();

    void AddComponent(ComponentBase<T> component);

    void RemoveComponent(ComponentBase<T> component);

    /// <summary>
    /// Advances every component by the time since its last tick.
    /// </summary>
    void Tick();
}
