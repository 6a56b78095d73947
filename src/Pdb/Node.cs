/// <summary>
/// A member function type: named by its return type and class.
/// </summary>
public sealed class Node : ModuleExport
{
    private readonly EncodedInstruction2 function;

    internal Node(ElementCache owner, PrimitiveType type, EncodedInstruction2 function, ElementFlags flags)
        : base(owner, type, flags, 0, null)
    {
        this.function = function;
    }

    public EncodedInstruction2 GetFunction()
    {
        return function;
    }

    public override string Name
    {
        get
        {
            string result = GetOwner()[function.GetReturnType()]?.Name ?? function.GetReturnType().ToString();
            string owner = GetOwner()[function.GetClassType()]?.Name ?? function.GetClassType().ToString();
            return result + " (" + owner + "::*)()";
        }
    }
}
