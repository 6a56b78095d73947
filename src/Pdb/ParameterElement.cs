/// <summary>
/// A function type: named by its return type.
/// </summary>
public sealed class ParameterElement : ModuleExport
{
    private readonly ParameterNode procedure;

    internal ParameterElement(ElementCache owner, PrimitiveType type, ParameterNode procedure, ElementFlags flags)
        : base(owner, type, flags, 0, null)
    {
        this.procedure = procedure;
    }

    public ParameterNode GetProcedure()
    {
        return procedure;
    }

    public override string Name
    {
        get { return (GetOwner()[procedure.GetReturnType()]?.Name ?? procedure.GetReturnType().ToString()) + " (*)()"; }
    }
}
