/// <summary>
/// Passes a register operand to CheckRegisterRange with the bounds given to the constructor.
/// Outside 64-bit mode there is one exception, decided in Visit. An operand of kind zero whose
/// register is 8 to 15 above firstRegister is checked against that upper block instead. It also
/// sets the ExtendedRegister render flag.
/// </summary>
internal sealed class RegisterRangeVisitor : ExpressionBase
{
    private readonly Register2 firstRegister;
    private readonly Register2 lastRegister;

    public RegisterRangeVisitor(Register2 firstRegister, Register2 lastRegister)
    {
        this.firstRegister = firstRegister;
        this.lastRegister = lastRegister;
    }

    public override void Visit(CodeWriter writer, in CodeWriter2 instruction, int operand)
    {
        // Example: with a register at firstRegister+10 outside 64-bit mode, the range becomes
        // firstRegister+8 to +15. lastRegister is ignored for that operand.
        if (writer.GetBitness() != 64
            && instruction.GetOperandKind(operand) == 0
            && (int)instruction.GetOperandRegister(operand) >= (int)firstRegister + 8
            && (int)instruction.GetOperandRegister(operand) <= (int)firstRegister + 15)
        {
            writer.Flags |= RenderFlags.ExtendedRegister;
            writer.CheckRegisterRange(in instruction, operand, (Register2)((int)firstRegister + 8), (Register2)((int)firstRegister + 15));
            return;
        }
        writer.CheckRegisterRange(in instruction, operand, firstRegister, lastRegister);
    }
}
