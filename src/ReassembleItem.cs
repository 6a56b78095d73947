/// <summary>
/// A command with the reassemble descriptor; its Name is that enum member's ToString text,
/// "reassemble".
/// </summary>
internal sealed class ReassembleItem : ParameterizedCommand
{
    /// <inheritdoc />
    public override RuleRegistry.Command GetDescriptor()
    {
        return RuleRegistry.Command.reassemble;
    }

    /// <inheritdoc />
    public override string Name => GetDescriptor().ToString();
}
