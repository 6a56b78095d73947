/// <summary>
/// Base for components that act on one kind of layout element. CanAttach checks the type, Attach
/// stores the element as the target, and Detach clears it. Attach casts directly, so an incompatible
/// element throws unless CanAttach was checked first.
/// </summary>
public abstract class TypedComponent<TTarget> : ComponentBase<ILayoutElement>, IComponent where TTarget : ILayoutElement
{
    private bool active;
    private TTarget target;
    public abstract void Update(float elapsed);
    public bool IsFinished()
    {
        return active;
    }
    protected void SetActive(bool value)
    {
        active = value;
    }
    protected TTarget GetTarget()
    {
        return target;
    }
    protected void SetTarget(TTarget value)
    {
        target = value;
    }
    public virtual bool CanAttach(ILayoutElement element)
    {
        return element is TTarget;
    }
    public virtual void Attach(ILayoutElement element)
    {
        SetTarget((TTarget)element);
    }
    public virtual void Detach(ILayoutElement element)
    {
        SetTarget(default(TTarget));
    }
}
