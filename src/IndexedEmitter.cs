/// <summary>
/// Uses writer.Verify to check that the given operand is a register operand and that it is the
/// register fixed at construction.
/// </summary>
internal sealed class IndexedEmitter : ExpressionBase
{
    private readonly Register2 _register;

    public IndexedEmitter(Register2 register)
    {
        _register = register;
    }

    public override void Emit(CodeWriter writer, in CodeWriter2 instruction, int operand)
    {
        writer.Verify(operand, OperandKind2.Register, instruction.GetOpKind(operand));
        writer.Verify(operand, _register, instruction.GetOpRegister(operand));
    }
}
