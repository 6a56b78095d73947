/// <summary>
/// Decodes a reg, r/m instruction. Operand 0 is the register from ModRM.reg plus its extension and
/// regBase. Operand 1 is a register from r/m plus rmBase when Mod is 3, and a memory operand
/// otherwise.
/// </summary>
internal sealed class ParameterizedEncoder : Encoder
{
    private readonly Register2 regBase;
    private readonly Register2 rmBase;
    private readonly Operand code;

    public ParameterizedEncoder(Register2 baseRegister, Operand code)
    {
        this.regBase = baseRegister;
        this.rmBase = baseRegister;
        this.code = code;
    }

    /// <summary>
    /// Use this constructor when the reg and r/m fields select registers from different register
    /// banks.
    /// </summary>
    public ParameterizedEncoder(Register2 regBase, Register2 rmBase, Operand code)
    {
        this.regBase = regBase;
        this.rmBase = rmBase;
        this.code = code;
    }

    public override void Emit(Instruction self, ref CodeWriter2 info)
    {
        ref readonly var state = ref self.State;
        // Decoding continues after the instruction is flagged invalid, so its operands are still
        // filled in.
        if ((state.Flags & self.InvalidCheckMask) != 0) { self.SetInvalidInstruction(); }
        info.SetCode(code);
        // With Reg 2 and an extension of 8, the chosen register is regBase plus 10.
        info.SetOp0Register((Register2)(int)(state.Reg + state.ExtraRegisterBase + (uint)(int)regBase));
        if (state.Mod == 3) { info.SetOp1Register((Register2)(int)(state.Rm + state.ExtraBaseRegisterBase + (uint)(int)rmBase)); return; }
        info.SetOp1Kind(OperandKind2.Memory);
        self.ReadOpMem(ref info);
    }
}
