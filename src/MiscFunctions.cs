/*
 * Holds two unrelated helpers. EmitOperation encodes an instruction by writing one of two stored
 * operands and a register computed from the instruction state. DefineNode reports the define
 * command and takes its name from it.
 */
using System;

internal sealed class EmitOperation : Encoder
{
    private readonly Operand primary;
    private readonly Operand alternate;

    public EmitOperation(Operand primary, Operand alternate)
    {
        this.primary = primary;
        this.alternate = alternate;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        // Any flag bit inside InvalidMask marks the instruction invalid, but encoding goes on and
        // still writes its output.
        if ((state.Flags & instruction.InvalidMask) != 0u)
        {
            instruction.SetInvalid();
        }
        // The mode bit chooses both the operand and the register base: with Reg 2 and ExtraReg 8,
        // the written register is 63 in this branch and 47 in the other.
        if (((uint)state.Mode & instruction.ModeMask) != 0u)
        {
            writer.WriteOperand(alternate);
            writer.WriteRegister((Register2)(state.Reg + state.ExtraReg + 53u));
        }
        else
        {
            writer.WriteOperand(primary);
            writer.WriteRegister((Register2)(state.Reg + state.ExtraReg + 37u));
        }
        // A Mod value other than 3 also marks the instruction invalid, after the operand and
        // register have already been written.
        if (state.Mod != 3u)
        {
            instruction.SetInvalid();
        }
    }
}
