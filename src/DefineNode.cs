internal sealed class DefineNode : ParameterizedCommand
{
    public override RuleRegistry.Command GetDescriptor()
    {
        return RuleRegistry.Command.define;
    }

    /// <summary>
    /// Name is the enum member's text, so it reads define.
    /// </summary>
    public override string Name => GetDescriptor().ToString();
}
