/// <summary>
/// Writes the stored operand first. In mode 3 it then writes a register computed as base plus
/// offset plus the stored register's value, and in any other mode it reports the instruction
/// invalid. Either way, it ends with an 8-bit immediate.
/// </summary>
internal sealed class OperandEmitter : Encoder
{
    private readonly Register2 _register;
    private readonly Operand _operand;

    public OperandEmitter(Register2 register, Operand operand)
    {
        _register = register;
        _operand = operand;
    }

    public override void Emit(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        writer.WriteOperand(_operand);
        if (state.Mode == 3u)
        {
            writer.WriteRegister((Register2)(state.RegisterBase + state.RegisterOffset + (uint)_register));
        }
        else
        {
            instruction.ReportInvalid();
        }

        writer.WriteOperandKind(OperandKind2.Immediate8);
        writer.WriteImmediate(instruction.GetImmediate8());
    }
}
