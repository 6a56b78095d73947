/// <summary>
/// Decodes a form that accepts only a register in r/m. Operand 0 comes from ModRM.reg plus its
/// extension and regBase. Any memory form, where Mod is not 3, is marked invalid.
/// </summary>
internal sealed class ScaledOffsetEncoder : Encoder
{
    private readonly Operand code;
    private readonly Register2 regBase;

    public ScaledOffsetEncoder(Operand code, Register2 regBase)
    {
        this.code = code;
        this.regBase = regBase;
    }

    public override void Emit(Instruction self, ref CodeWriter2 info)
    {
        ref readonly var state = ref self.State;
        if ((state.Flags & self.InvalidCheckMask) != 0) { self.SetInvalidInstruction(); }
        info.SetCode(code);
        info.SetOp0Register((Register2)(int)(state.Reg + state.ExtraRegisterBase + (uint)(int)regBase));
        // Operand 1 is Rm added to the fixed number 173, with no extension base applied.
        if (state.Mod == 3) { info.SetOp1Register((Register2)(int)(state.Rm + 173u)); return; }
        self.SetInvalidInstruction();
    }
}
