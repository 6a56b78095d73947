/// <summary>
/// A direct base class of a type: its access, its offset in the object and the base type.
/// </summary>
public sealed class BindingView
{
    public MemberAccess Access;

    public ulong Offset;

    public ModuleExport Target;
}
