/// <summary>
/// Base for components that act on one kind of layout element. IsCompatible checks the type, Attach
/// stores the element as the target, and Reset clears it. Attach casts directly, so an incompatible
/// element throws unless IsCompatible was checked first.
/// </summary>
public abstract class TypedComponent<TTarget> : ComponentBase<ILayoutElement>, IComponent where TTarget : ILayoutElement
{
    private bool active;
    private TTarget target;
    public abstract void Update(float elapsed);
    public bool GetActive()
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
    public virtual bool IsCompatible(ILayoutElement element)
    {
        return element is TTarget;
    }
    public virtual void Attach(ILayoutElement element)
    {
        SetTarget((TTarget)element);
    }
    public virtual void Reset(ILayoutElement element)
    {
        SetTarget(default(TTarget));
    }
}
