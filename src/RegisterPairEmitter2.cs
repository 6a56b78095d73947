internal sealed class RegisterPairEmitter2 : ExpressionBase
{
    private readonly Register2 _firstRegister;
    private readonly Register2 _secondRegister;

    public RegisterPairEmitter2(Register2 firstRegister, Register2 secondRegister)
    {
        _firstRegister = firstRegister;
        _secondRegister = secondRegister;
    }

    public override void Emit(CodeWriter writer, in CodeWriter2 state, int operand)
    {
        writer.WriteRegisterPair(in state, operand, _firstRegister, _secondRegister);
    }
}
