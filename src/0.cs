/*
 * Builds instruction operands from the decoder's shared state, and defines a register wrapper that
 * only accepts registers for which RegisterTable.IsGroupG is true. Each encoder reads the Reg, Rm
 * and Mod fields and their extension bases from decoder.State, picks a 32-bit or 64-bit code, and
 * writes the code, operand kinds and registers into the CodeWriter2 passed by ref. Registers are
 * computed as an offset from a base member such as RAX, EAX, CR0 or DR0. The state is taken by
 * ref, so edits to its flags persist for later processing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

internal sealed class SelectOperandEncoder : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    public SelectOperandEncoder(Operand code32, Operand code64)
    {
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction decoder, ref CodeWriter2 instruction)
    {
        ref Instruction.InstructionState state = ref decoder.State;
        instruction.SetOp1Kind(OperandKind2.Memory);
        decoder.ReadMemoryOperand(ref instruction);
        // Here the W flag, not the CPU mode, picks the width. For example, with W set, Reg 2 and
        // ExtraRegisterBase 8, op0 is RAX+10, paired with code64.
        bool isWide = (state.Flags & InstructionFlags.W) != 0;
        if (isWide)
        {
            instruction.SetCode(this.code64);
            instruction.SetOp0Register(Register2.RAX + (int)(state.Reg + state.ExtraRegisterBase));
        }
        else
        {
            instruction.SetCode(this.code32);
            instruction.SetOp0Register(Register2.EAX + (int)(state.Reg + state.ExtraRegisterBase));
        }
    }
}

internal sealed class RegisterOperandEncoder2 : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    private readonly Register2 baseRegister;

    public RegisterOperandEncoder2(Operand code32, Operand code64, Register2 baseRegister)
    {
        this.code32 = code32;
        this.code64 = code64;
        this.baseRegister = baseRegister;
    }

    public override void Encode(Instruction decoder, ref CodeWriter2 instruction)
    {
        ref Instruction.InstructionState state = ref decoder.State;
        // Width follows the decoder mode rather than the W flag, so the general register in op1 is
        // RAX-based in 64-bit mode and EAX-based otherwise.
        bool is64BitMode = decoder.Is64BitMode;
        if (is64BitMode)
        {
            instruction.SetCode(this.code64);
            instruction.SetOp1Register(Register2.RAX + (int)(state.Rm + state.ExtraBaseRegisterBase));
        }
        else
        {
            instruction.SetCode(this.code32);
            instruction.SetOp1Register(Register2.EAX + (int)(state.Rm + state.ExtraBaseRegisterBase));
        }
        uint extraRegisterBase = state.ExtraRegisterBase;
        // With a CR0 base, no register extension, a lock prefix, and NoLockMovCr clear, the lock
        // prefix adds 8 to the index. The prefix is removed from both the instruction and the
        // state flags so it is not also reported as a lock.
        bool lockedCr8 = this.baseRegister == Register2.CR0 && extraRegisterBase == 0u && instruction.HasLockPrefix() && (decoder.Options & EmitFlags.NoLockMovCr) == 0;
        if (lockedCr8)
        {
            extraRegisterBase = 8u;
            instruction.ClearLockPrefix();
            state.Flags &= ~InstructionFlags.Lock;
        }
        int index = (int)(state.Reg + extraRegisterBase);
        bool checkInvalid = decoder.InvalidCheckMask != 0u;
        if (checkInvalid)
        {
            bool isControlRegister = this.baseRegister == Register2.CR0;
            if (isControlRegister)
            {
                // Only indices 0, 2, 3, 4 and 8 pass for control registers. For example, Reg 0
                // under the lock rule gives 8, which is accepted, while Reg 5 is flagged.
                bool invalidControl = index == 1 || (index != 8 && index >= 5);
                if (invalidControl)
                {
                    decoder.SetInvalidInstruction();
                }
            }
            else
            {
                // Debug registers above index 7 are flagged. Any other base register gets no range
                // check.
                bool invalidDebug = this.baseRegister == Register2.DR0 && index > 7;
                if (invalidDebug)
                {
                    decoder.SetInvalidInstruction();
                }
            }
        }
        // op0 is the base plus the index; for example, DR0 with index 3 gives the fourth debug
        // register.
        instruction.SetOp0Register((Register2)(index + (int)this.baseRegister));
    }
}
internal sealed class AccumulatorOperandEncoder : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    public AccumulatorOperandEncoder(Operand code32, Operand code64)
    {
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction decoder, ref CodeWriter2 instruction)
    {
        ref Instruction.InstructionState state = ref decoder.State;
        Register2 baseRegister;
        bool is64BitMode = decoder.Is64BitMode;
        if (is64BitMode)
        {
            instruction.SetCode(this.code64);
            baseRegister = Register2.RAX;
        }
        else
        {
            instruction.SetCode(this.code32);
            baseRegister = Register2.EAX;
        }
        // Mod 3 selects the register form using Rm and ExtraBaseRegisterBase; any other Mod reads
        // a memory operand instead.
        bool isRegisterForm = state.Mod == 3u;
        if (isRegisterForm)
        {
            instruction.SetOp1Register(baseRegister + (int)(state.Rm + state.ExtraBaseRegisterBase));
        }
        else
        {
            instruction.SetOp1Kind(OperandKind2.Memory);
            decoder.ReadMemoryOperand(ref instruction);
        }
        // op0 always comes from Reg, with the same width as op1.
        instruction.SetOp0Register(baseRegister + (int)(state.Reg + state.ExtraRegisterBase));
    }
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public readonly struct RegisterValue : IEquatable<RegisterValue>
{
    public readonly Register2 Value;
    /// <summary>
    /// Throws ArgumentException for a register outside group G, with a message built from resource
    /// strings around the register's name, so every instance holds an accepted register.
    /// </summary>
    internal RegisterValue(Register2 register)
    {
        bool invalid = !RegisterTable.IsGroupG(register);
        if (invalid)
        {
            throw new ArgumentException(string.Concat(new object[]
            {
                ResourceStringTable.GetString(105054719),
                register,
                ResourceStringTable.GetString(105055000)
            }), ResourceStringTable.GetString(105055034));
        }
        this.Value = register;
    }
    public static implicit operator Register2(RegisterValue register)
    {
        return register.Value;
    }
    public bool Equals(RegisterValue other)
    {
        return this.Value == other.Value;
    }
    public override int GetHashCode()
    {
        // The hash is the enum value, matching Equals, which compares only Value.
        return (int)this.Value;
    }
    public override bool Equals(object obj)
    {
        bool result;
        // null or any other type yields false.
        if (obj is RegisterValue)
        {
            RegisterValue other = (RegisterValue)obj;
            result = this.Equals(other);
        }
        else
        {
            result = false;
        }
        return result;
    }
    public static bool operator ==(RegisterValue left, RegisterValue right)
    {
        return left.Equals(right);
    }
    public static bool operator !=(RegisterValue left, RegisterValue right)
    {
        return !left.Equals(right);
    }
}
