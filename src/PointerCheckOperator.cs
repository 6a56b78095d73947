internal sealed class PointerCheckOperator : ParameterizedCommand
{
    [System.Runtime.CompilerServices.SpecialName]
    public override RuleRegistry.Command GetDescriptor()
    {
        return RuleRegistry.Command.isvalidptr;
    }
    public override string Name
    {
        get
        {
            return this.GetDescriptor().ToString();
        }
    }
}
