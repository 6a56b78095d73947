/// <summary>
/// An enum type in the type browser; its size is that of its underlying type.
/// </summary>
public sealed class CommandGroup : NodeTreeView
{
    private readonly ValueBinding binding;

    internal CommandGroup(ElementCache owner, PrimitiveType type, ValueBinding binding, ElementFlags flags)
        : base(owner, type, binding, flags, owner[binding.GetRoot()]?.GetAddress() ?? 0)
    {
        this.binding = binding;
    }

    public ValueBinding GetBinding()
    {
        return binding;
    }
}
