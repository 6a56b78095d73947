/// <summary>
/// Writes an operand picked from the instruction's extended flag and state kind, then always the
/// fixed register given at construction.
/// </summary>
internal sealed class RegisterOperandEncoder : TableEntry
{
    private readonly Operand mDefaultOperand;
    private readonly Operand mRegisterOperand;
    private readonly Operand mExtendedOperand;
    private readonly Register2 mRegister;

    public RegisterOperandEncoder(Operand defaultOperand, Operand registerOperand, Operand extendedOperand, Register2 register)
    {
        mDefaultOperand = defaultOperand;
        mRegisterOperand = registerOperand;
        mExtendedOperand = extendedOperand;
        mRegister = register;
    }

    public override void EncodeOperand(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        // Extended instructions ignore the register/memory split: any kind other than None selects
        // the extended operand, and only None falls back to the default.
        if (instruction.IsExtended)
        {
            if (state.Kind != OperandKind.None)
            {
                writer.WriteOperand(mExtendedOperand);
            }
            else
            {
                writer.WriteOperand(mDefaultOperand);
            }
        }
        else if (state.Kind == OperandKind.Register)
        {
            // For non-extended instructions only a Register kind changes the operand; Memory and
            // None both use the default.
            writer.WriteOperand(mRegisterOperand);
        }
        else
        {
            writer.WriteOperand(mDefaultOperand);
        }

        // Written on every path, always after the operand.
        writer.WriteRegister(mRegister);
    }
}
