/// <summary>
/// Decodes an instruction whose only operand must be memory. It sets the fixed operand code and
/// reads the memory operand. The instruction is marked invalid when forbidden state flags are set
/// or when Mod is 3, which is the register form.
/// </summary>
internal sealed class RegisterOperandEncoder5 : Encoder
{
    private readonly Operand code;

    public RegisterOperandEncoder5(Operand value)
    {
        this.code = value;
    }

    public override void Emit(Instruction self, ref CodeWriter2 info)
    {
        ref readonly var state = ref self.State;
        if ((self.InvalidCheckMask & state.Flags) != 0) { self.SetInvalidInstruction(); }
        info.SetCode(code);
        if (state.Mod == 3) { self.SetInvalidInstruction(); return; }
        info.SetOp0Kind(OperandKind2.Memory);
        self.ReadOpMem(ref info);
    }
}
