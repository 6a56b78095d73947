/// <summary>
///     Sets the code and takes the first register operand from the reg field.
/// </summary>
internal sealed class ModRmEncoder2 : Encoder
{
    private readonly Operand code;

    public ModRmEncoder2(Operand code)
    {
        this.code = code;
    }

    /// <inheritdoc />
    public override void Encode(Instruction opcodeContext, ref CodeWriter2 writer)
    {
        ref var state = ref opcodeContext.State;

        // The check adds ExtraRegisterBase because the register below is built from Reg alone. A
        // nonzero extension can therefore mark the instruction invalid whenever the mask keeps
        // those bits.
        if (((state.InvalidCheck | state.ExtraRegisterBase) & opcodeContext.InvalidCheckMask) != 0)
            opcodeContext.SetInvalid();

        writer.SetCode(code);
        writer.SetOp0Register((Register2)(state.Reg + 241u));
    }
}
