/*
 * Reads fixed-layout records from a binary stream into objects whose setters are all private. It
 * decodes the operands of register-or-memory instructions that end in an 8-bit immediate. It
 * parses user-entered text into a value of a chosen kind and picks a radial colour for a point
 * inside a shape. Each Create factory reads fields in a fixed order from an IBinaryStream, so the
 * read order is the record layout. The operand encoders fill a CodeWriter2 from the instruction's
 * decoded state and take the immediate byte last. InstructionTrace holds per-address hit counts
 * and stack snapshots and queues hit-count notifications on the WPF dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;

/// <summary>
/// Fills three operands: a register taken from state.Vvvv, a register or memory operand from the
/// ModRM fields, and an 8-bit immediate read last.
/// </summary>
internal sealed class ModRmMemoryEncoder : Encoder
{
	private readonly Register2 vvvvBase;
	private readonly Register2 rmBase;
	private readonly Operand code;
	private readonly AddressingMode tupleType;

	/// <summary>
	/// Both register bases come from the one constructor argument, so operand 0 and a register-form
	/// operand 1 are in the same register family.
	/// </summary>
	public ModRmMemoryEncoder(Register2 registerBase, Operand code, AddressingMode tupleType)
	{
		vvvvBase = registerBase;
		rmBase = registerBase;
		this.code = code;
		this.tupleType = tupleType;
	}

	public override void Encode(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		// The code is set before the validity checks, so an instruction marked invalid still
		// carries this code and its operands.
		writer.SetCode(code);
		// The flag bits under mask 48, ORed with state.Aaa, are tested against InvalidCheckMask.
		// Any overlap marks the instruction invalid, but decoding goes on.
		if ((((uint)state.Flags & 48 | state.Aaa) & instruction.InvalidCheckMask) != 0)
		{
			instruction.SetInvalidInstruction();
		}
		// Register index is a plain offset from the base; for example, Vvvv 3 gives the register
		// three places after vvvvBase.
		writer.SetOp0Register((Register2)(state.Vvvv + (uint)vvvvBase));
		// Mod 3 means the r/m field names a register; any other Mod value means a memory operand
		// whose addressing bytes follow.
		if (state.Mod == 3)
		{
			// Adding ExtraBaseRegisterBaseEvex to Rm lets the index reach past what Rm alone
			// encodes.
			writer.SetOp1Register((Register2)(state.Rm + state.ExtraBaseRegisterBaseEvex + (uint)rmBase));
			// Only the register form tests the mask-16 flag bit a second time on its own; memory
			// forms skip this check.
			if (((uint)state.Flags & 16 & instruction.InvalidCheckMask) != 0)
			{
				instruction.SetInvalidInstruction();
			}
		}
		else
		{
			writer.SetOp1Kind(OperandKind2.Memory);
			// ReadOpMem consumes the addressing bytes using this encoder's tupleType, which is why
			// the immediate is read only after it.
			instruction.ReadOpMem(ref writer, tupleType);
		}
		writer.SetOp2Kind(OperandKind2.Immediate8);
		// The immediate is the byte after all operand bytes; reading it earlier would take an
		// addressing byte instead.
		writer.SetImmediate8(instruction.ReadByte());
	}
}

/// <summary>
/// Chooses a 32- or 64-bit form from the flag under instruction.W64Mask, then writes an r/m operand
/// of that width, a register from Reg, and an 8-bit immediate.
/// </summary>
internal sealed class SizedMemoryEncoder : Encoder
{
	private readonly Register2 regBase;
	private readonly Operand code32;
	private readonly Operand code64;
	private readonly AddressingMode tupleType32;
	private readonly AddressingMode tupleType64;

	public SizedMemoryEncoder(Register2 regBase, Operand code32, Operand code64, AddressingMode tupleType32, AddressingMode tupleType64)
	{
		this.regBase = regBase;
		this.code32 = code32;
		this.code64 = code64;
		this.tupleType32 = tupleType32;
		this.tupleType64 = tupleType64;
	}

	public override void Encode(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		// Unlike ModRmMemoryEncoder, this test also folds in state.VvvvInvalidCheck; this form
		// takes no operand from Vvvv.
		if ((((uint)state.Flags & 48 | state.VvvvInvalidCheck | state.Aaa) & instruction.InvalidCheckMask) != 0)
		{
			instruction.SetInvalidInstruction();
		}
		Register2 rmRegisterBase;
		// One flag test picks both the code and the r/m register base. For example, Rm 2 with no
		// extra base yields RAX+2 in the 64-bit form and EAX+2 in the 32-bit form.
		if (((uint)state.Flags & instruction.W64Mask) != 0)
		{
			writer.SetCode(code64);
			rmRegisterBase = Register2.RAX;
		}
		else
		{
			writer.SetCode(code32);
			rmRegisterBase = Register2.EAX;
		}
		if (state.Mod == 3)
		{
			// The register form adds ExtraBaseRegisterBase, not the EVEX base used by
			// ModRmMemoryEncoder.
			writer.SetOp0Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)rmRegisterBase));
		}
		else
		{
			writer.SetOp0Kind(OperandKind2.Memory);
			// The same mask is tested again so the memory tuple type matches the width chosen for
			// the code; both branches must stay in step.
			if (((uint)state.Flags & instruction.W64Mask) != 0)
			{
				instruction.ReadOpMem(ref writer, tupleType64);
			}
			else
			{
				instruction.ReadOpMem(ref writer, tupleType32);
			}
		}
		// Operand 1 adds both extra register bases to Reg and regBase, so its register family
		// comes from the constructor, not from the operand width.
		writer.SetOp1Register((Register2)(state.Reg + state.ExtraRegisterBase + state.ExtraRegisterBaseEvex + (uint)regBase));
		writer.SetOp2Kind(OperandKind2.Immediate8);
		writer.SetImmediate8(instruction.ReadByte());
	}
}

internal static class OperandSelector
{
	/// <summary>
	/// Maps a position 0–15 to a setting converted to byte and uses it to index options. Positions
	/// 0, 1, 8 and 9 always pick options[0], and any other position throws
	/// InvalidOperationException. Example: index 4 with GetShape() converting to 2 returns
	/// options[2]; options must be long enough for every value a setting can take.
	/// </summary>
	public static KeyDescriptor SelectOperand(ProfileSettings settings, int index, KeyDescriptor[] options)
	{
		int selected;
		switch (index)
		{
			case 0:
				selected = 0;
				break;
			case 1:
				selected = 0;
				break;
			case 2:
				selected = (byte)settings.GetAlign();
				break;
			case 3:
				selected = (byte)settings.GetLayout();
				break;
			case 4:
				selected = (byte)settings.GetShape();
				break;
			case 5:
				selected = (byte)settings.GetStyle();
				break;
			case 6:
				selected = (byte)settings.GetScale();
				break;
			case 7:
				selected = (byte)settings.GetTone();
				break;
			case 8:
				selected = 0;
				break;
			case 9:
				selected = 0;
				break;
			case 10:
				selected = (byte)settings.GetSide();
				break;
			case 11:
				selected = (byte)settings.GetEdge();
				break;
			case 12:
				selected = (byte)settings.GetRole();
				break;
			case 13:
				selected = (byte)settings.GetFormat();
				break;
			case 14:
				selected = (byte)settings.GetPhase();
				break;
			case 15:
				selected = (byte)settings.GetCorner();
				break;
			default:
				throw new InvalidOperationException();
		}
		return options[selected];
	}
}

/// <summary>
/// Writes the same resource text for every instruction and never reads the instruction argument.
/// </summary>
internal sealed class LiteralEncoder : EncodingBase
{
	public override void Encode(CodeWriter writer, in CodeWriter2 instruction)
	{
		writer.Text = ResourceStringTable.GetString(105066486);
	}
}
