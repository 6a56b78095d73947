/// <summary>
/// Decodes a register-or-memory destination with an 8-bit immediate source, picking the 16-, 32- or
/// 64-bit code from the operand size. The second constructor adds EncodingFlags, which affect only
/// the memory form; the first leaves them 0. One immediate byte is always read, after the
/// destination operand is decoded, and any operand size other than 32 or 64 is treated as 16.
/// </summary>
internal sealed class ImmediateEncoder2 : Encoder
{
    private readonly Operand _code16;
    private readonly Operand _code32;
    private readonly Operand _code64;
    private readonly EncodingFlags _flags;

    public ImmediateEncoder2(Operand code16, Operand code32, Operand code64)
    {
        _code16 = code16;
        _code32 = code32;
        _code64 = code64;
    }

    public ImmediateEncoder2(Operand code16, Operand code32, Operand code64, EncodingFlags flags)
    {
        _code16 = code16;
        _code32 = code32;
        _code64 = code64;
        _flags = flags;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        if (state.Mod == 3u)
        {
            // Rm plus its extension base counts up from AX, EAX or RAX; for example Rm 3 with base
            // 8 gives the register eleven places after that base.
            uint index = state.Rm + state.ExtraBaseRegisterBase;
            if (state.OperandSize == OperandKind.Size32)
            {
                writer.SetOp0Register((Register2)(index + (uint)Register2.EAX));
            }
            else if (state.OperandSize == OperandKind.Size64)
            {
                writer.SetOp0Register((Register2)(index + (uint)Register2.RAX));
            }
            else
            {
                writer.SetOp0Register((Register2)(index + (uint)Register2.AX));
            }
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer);
            // Bits 0 and 1 of _flags trigger extra prefix handling, and the line after moves bit 3
            // left by 10 into bit 13 of state.Flags, so a value of 8 becomes 8192.
            if (((uint)_flags & 3) != 0)
            {
                instruction.ApplyPrefixFlags(ref writer, _flags);
            }

            state.Flags |= (InstructionFlags)(((uint)_flags & 8) << 10);
        }

        if (state.OperandSize == OperandKind.Size32)
        {
            writer.SetCode(_code32);
            writer.SetOp1Kind(OperandKind2.Immediate8to32);
            writer.SetImmediate8(instruction.ReadByte());
            return;
        }

        if (state.OperandSize == OperandKind.Size64)
        {
            writer.SetCode(_code64);
            writer.SetOp1Kind(OperandKind2.Immediate8to64);
            writer.SetImmediate8(instruction.ReadByte());
            return;
        }

        writer.SetCode(_code16);
        writer.SetOp1Kind(OperandKind2.Immediate8to16);
        writer.SetImmediate8(instruction.ReadByte());
    }
}
