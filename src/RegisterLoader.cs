/// <summary>
/// Emits one instruction through the CodeWriter2. When state.mtg shares a bit with arg.mrd it
/// writes operand64 and uses mode64 with RAX as the base, otherwise operand32, mode32 and EAX. A
/// register numbered msz+mtc+mtl+77 follows. If msy is 3, a second register offset from that base
/// is written; otherwise a memory operand kind is written, then arg.mso runs with the chosen mode.
/// Before any of this, arg.msg() runs when the masked state bits overlap arg.mrc.
/// </summary>
internal sealed class RegisterLoader : Encoder
{
    private readonly Operand operand32;
    private readonly Operand operand64;
    private readonly AddressingMode mode32;
    private readonly AddressingMode mode64;

    public RegisterLoader(Operand operand32, Operand operand64, AddressingMode mode32, AddressingMode mode64)
    {
        this.operand32 = operand32;
        this.operand64 = operand64;
        this.mode32 = mode32;
        this.mode64 = mode64;
    }

    public override void Emit(Instruction arg, ref CodeWriter2 method)
    {
        ref Instruction.InstructionState state = ref arg.mqz;
        if ((((int)state.mtg & 48 | (int)state.mtj | (int)state.mtk) & (int)arg.mrc) != 0)
            arg.msg();
        AddressingMode operand;
        Register2 reg;
        if (((uint)state.mtg & arg.mrd) != 0u)
        {
            method.aeez(operand64);
            operand = mode64;
            reg = Register2.RAX;
        }
        else
        {
            method.aeez(operand32);
            operand = mode32;
            reg = Register2.EAX;
        }
        method.aejr((Register2)(state.msz + state.mtc + state.mtl + 77U));
        if (state.msy == 3)
            method.aeju((Register2)(state.mta + state.mte + (uint)reg));
        else
        {
            method.aegl(OperandKind2.Memory);
            arg.mso(ref method, operand);
        }
    }
}
