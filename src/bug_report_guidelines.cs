/*
 * Decodes instructions by filling a CodeWriter2 with an operation code and register or memory
 * operands taken from the instruction's decoded state, and jitters vector outlines by resampling
 * each path figure and randomly shifting the sample points. It also holds small JSON-mapped
 * records. Both encoders share the same pattern: choose the code,
 * then set operands, reading a memory operand through ReadOpMem when Mod is not 3. JitterEffect
 * rebuilds its output PathGeometry in place and reports whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Media;

#pragma warning disable 8618, 435, 1591, 8981, 9113

/// <summary>
/// Writes a four-operand form: every register operand is an index from the instruction state added
/// to baseRegister, so one class can serve several register families.
/// </summary>
internal sealed class AttributeWriter : Encoder
{
	private readonly Register2 baseRegister;

	private readonly Operand code;

	public AttributeWriter(Register2 baseRegister, Operand code)
	{
		this.baseRegister = baseRegister;
		this.code = code;
	}

	public override void WriteTo(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		writer.SetCode(code);
		// Reg plus ExtraRegisterBase forms the full destination index before the family offset is
		// added.
		writer.SetOp0Register((Register2)(int)(state.Reg + state.ExtraRegisterBase + (uint)(int)baseRegister));
		writer.SetOp1Register((Register2)(int)(state.Vvvv + (uint)(int)baseRegister));
		// Mod 3 makes the third operand a register; any other value reads a memory operand from
		// the instruction bytes.
		if (state.Mod == 3)
		{
			writer.SetOp2Register((Register2)(int)(state.Rm + state.ExtraBaseRegisterBase + (uint)(int)baseRegister));
		}
		else
		{
			writer.SetOp2Kind(OperandKind2.Memory);
			instruction.ReadOpMem(ref writer);
		}
		// The fourth register comes from the high nibble of the next byte, masked by Reg15Mask.
		// For example, byte 0xA5 gives 10 before masking. This read comes after ReadOpMem, so the
		// byte taken follows any bytes the memory operand used.
		writer.SetOp3Register((Register2)(int)((instruction.ReadByte() >> 4 & instruction.Reg15Mask) + (uint)(int)baseRegister));
	}
}

internal static class CodeTable
{
	private static ReadOnlySpan<byte> Values()
	{
		return new byte[28]
		{
			1, 1, 2, 2, 4, 4, 8, 8, 16, 16,
			32, 32, 64, 64, 8, 4, 16, 4, 32, 4,
			64, 4, 16, 8, 32, 8, 64, 8
		};
	}

	/// <summary>
	/// The index is mode times two plus one when isHorizontal is set. For example, mode 3 with
	/// isHorizontal true reads entry 7. A mode above 13 runs past the 28 entries and throws.
	/// </summary>
	public static uint LookupValue(AddressingMode mode, bool isHorizontal)
	{
		int num = ((int)mode << 1) | (isHorizontal ? 1 : 0);
		return Values()[num];
	}
}

/// <summary>
/// Holds either one entry or an array; the constructor used leaves the other field null.
/// </summary>
internal readonly struct TargetSet
{
	public readonly TableEntry SingleTarget;

	public readonly TableEntry[] TargetArray;

	public TargetSet(TableEntry target)
	{
		SingleTarget = target;
		TargetArray = null;
	}

	public TargetSet(TableEntry[] targets)
	{
		SingleTarget = null;
		TargetArray = targets;
	}
}

/// <summary>
/// Picks one of three codes by operand size, then sets a single operand. For a register, the Rm
/// index is shifted by a different constant per size, so the Register2 member chosen depends on
/// that size. Sizes other than 32 and 64 use the 16-bit code and offset.
/// </summary>
internal sealed class ModeStatusWriter : Encoder
{
	private readonly Operand code16;

	private readonly Operand code32;

	private readonly Operand code64;

	public ModeStatusWriter(Operand code16, Operand code32, Operand code64)
	{
		this.code16 = code16;
		this.code32 = code32;
		this.code64 = code64;
	}

	public override void WriteTo(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		if (state.OperandSize == OperandKind.Size32)
		{
			writer.SetCode(code32);
		}
		else if (state.OperandSize == OperandKind.Size64)
		{
			writer.SetCode(code64);
		}
		else
		{
			writer.SetCode(code16);
		}
		if (state.Mod == 3)
		{
			uint index = state.Rm + state.ExtraBaseRegisterBase;
			if (state.OperandSize == OperandKind.Size32)
			{
				writer.SetOp0Register((Register2)(int)(index + 37u));
				return;
			}
			if (state.OperandSize == OperandKind.Size64)
			{
				writer.SetOp0Register((Register2)(int)(index + 53u));
				return;
			}
			writer.SetOp0Register((Register2)(int)(index + 21u));
			return;
		}
		writer.SetOp0Kind(OperandKind2.Memory);
		instruction.ReadOpMem(ref writer);
	}
}
