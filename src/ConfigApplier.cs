/// <summary>
/// Encoder that ignores the instruction it gets and always writes the operand fixed at
/// construction.
/// </summary>
internal sealed class ConfigApplier : Encoder
{
    private readonly Operand operand;

    public ConfigApplier(Operand operand)
    {
        this.operand = operand;
    }

    public override void ApplyTo(Instruction instruction, ref CodeWriter2 writer)
    {
        writer.WriteOperand(operand);
    }
}
