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

/// <summary>
/// Colours by distance: the colour at a layout origin depends on how far it is from a centre point
/// placed inside the bounds by offset.
/// </summary>
public sealed class AnchoredLabel : RenderableItem, IPaintable, ILayoutElement, IItemSource2<ILayoutElement>
{
	private Anchor anchor;
	/// <summary>
	/// Offset is a fraction of width and height; the default of 0.5, 0.5 puts the centre in the
	/// middle of the bounds.
	/// </summary>
	private PointF offset = new PointF(0.5f, 0.5f);

	public AnchoredLabel() : base(1f, 1f)
	{
	}

	public AnchoredLabel(Anchor anchor) : base(1f, 1f)
	{
		SetAnchor(anchor);
	}

	public AnchoredLabel(PointF offset, Anchor anchor) : base(1f, 1f)
	{
		SetOffset(offset);
		SetAnchor(anchor);
	}

	public PointF GetOffset()
	{
		return offset;
	}

	public void SetOffset(PointF value)
	{
		offset = value;
	}

	public Anchor GetAnchor()
	{
		return anchor;
	}

	public void SetAnchor(Anchor value)
	{
		anchor = value;
	}

	/// <summary>
	/// Returns the anchor's colour at distance/maxDistance, where maxDistance is the farthest
	/// corner from the centre, so points inside the bounds map to 0..1. Example: bounds 0,0,100,50
	/// with the default offset give centre 50,25 and maxDistance √3125 ≈ 55.9; an origin at the
	/// centre gives 0 and one at a corner gives 1.
	/// </summary>
	protected override ArgbColor BuildGeometry(RectangleF bounds, ElementLayout layout)
	{
		// A null anchor returns transparent before any distance is computed.
		if (GetAnchor() == null)
		{
			return ArgbColor.Transparent();
		}
		PointF center = new PointF(bounds.X + bounds.Width * GetOffset().X, bounds.Y + bounds.Height * GetOffset().Y);
		// All four corners are measured because an off-centre offset changes which corner is
		// farthest. With zero-size bounds maxDistance is 0, and the float division yields NaN or
		// infinity, which is passed to ColorAt unchanged.
		float maxDistance = Math.Max(
			Math.Max(
				Math.Max(
					GeometryHelper.Distance(bounds.Location, center),
					GeometryHelper.Distance(new PointF(bounds.X + bounds.Width, bounds.Y), center)),
				GeometryHelper.Distance(new PointF(bounds.X, bounds.Y + bounds.Height), center)),
			GeometryHelper.Distance(new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height), center));
		float ratio = GeometryHelper.Distance(layout.Origin(), center) / maxDistance;
		return GetAnchor().ColorAt(ratio);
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
/// Keeps text and converts it to a value of the kind in Type on every read; nothing parsed is
/// cached.
/// </summary>
public sealed class TypedValue : ValidatedValue
{
	private ValueKind type;

	public override object ObjectValue
	{
		get { return Value; }
		set { Value = value; }
	}

	/// <summary>
	/// Reading throws FormatException with the parser's message when parsing fails. Writing stores
	/// the value's ToString() text, or null for a null value.
	/// </summary>
	public object Value
	{
		get
		{
			string error = TryParse(out object value);
			if (string.IsNullOrEmpty(error))
			{
				return value;
			}
			throw new FormatException(error);
		}
		set
		{
			SetValue(value);
		}
	}

	public ValueKind Type
	{
		get { return type; }
		set { type = value; }
	}

	/// <summary>
	/// Produces the same text as the Value setter but passes it to SetTextSilently instead of
	/// assigning StringValue.
	/// </summary>
	public void Assign(object value)
	{
		SetTextSilently(FormatValue(value));
	}

	private void SetValue(object value)
	{
		StringValue = FormatValue(value);
	}

	private static string FormatValue(object value)
	{
		if (value == null)
		{
			return null;
		}
		return value.ToString();
	}

	/// <summary>
	/// Returns null or empty on success and a message otherwise. Each integer kind is given its
	/// type's full range, and hex and decimal kinds share one parser call. A Type matching no case
	/// leaves both value and error null, which Value returns as a successful null.
	/// </summary>
	private string TryParse(out object value)
	{
		value = null;
		string error = null;
		switch (Type)
		{
			case ValueKind.ByteHex:
			case ValueKind.Byte:
				value = NumberParser.ParseByte(StringValue, 0, 255, out error);
				break;
			case ValueKind.SByte:
				value = NumberParser.ParseSByte(StringValue, -128, 127, out error);
				break;
			case ValueKind.Int16Hex:
			case ValueKind.Int16:
				value = NumberParser.ParseInt16(StringValue, -32768, 32767, out error);
				break;
			case ValueKind.UInt16:
				value = NumberParser.ParseUInt16(StringValue, 0, 65535, out error);
				break;
			case ValueKind.Int32Hex:
			case ValueKind.Int32:
				value = NumberParser.ParseInt32(StringValue, int.MinValue, int.MaxValue, out error);
				break;
			case ValueKind.UInt32:
				value = NumberParser.ParseUInt32(StringValue, 0u, uint.MaxValue, out error);
				break;
			case ValueKind.Int64Hex:
			case ValueKind.Int64:
				value = NumberParser.ParseInt64(StringValue, long.MinValue, long.MaxValue, out error);
				break;
			case ValueKind.UInt64:
				value = NumberParser.ParseUInt64(StringValue, 0ul, ulong.MaxValue, out error);
				break;
			case ValueKind.Float:
				value = NumberParser.ParseSingle(StringValue, out error);
				break;
			case ValueKind.Double:
				value = NumberParser.ParseDouble(StringValue, out error);
				break;
			case ValueKind.Bits:
				try
				{
					// Only FormatException is caught here; other exceptions from BitsParser leave
					// TryParse and are handled by GetValidationError.
					value = BitsParser.Parse(StringValue);
				}
				catch (FormatException)
				{
					error = $"{ResourceStringTable.GetString(105091639)}{value}{ResourceStringTable.GetString(105091660)}";
				}
				break;
			case ValueKind.ByteArray:
				value = NumberParser.ParseBytes(StringValue, out error);
				break;
			case ValueKind.String:
			case ValueKind.UnicodeString:
				// String kinds accept any text unchanged, including null, and never produce an
				// error.
				value = StringValue;
				break;
		}
		return error;
	}

	/// <summary>
	/// Same parse as Value, but it does not throw on bad text; the message is returned and value is
	/// set either way.
	/// </summary>
	public override string ParseText(out object value)
	{
		string error = TryParse(out object parsed);
		value = parsed;
		return error;
	}

	/// <summary>
	/// Any exception escaping TryParse becomes a message: the exception's own text if it has one,
	/// otherwise a resource format filled with StringValue.
	/// </summary>
	protected override string GetValidationError()
	{
		try
		{
			return TryParse(out _);
		}
		catch (Exception ex)
		{
			if (!string.IsNullOrEmpty(ex.Message))
			{
				return ex.Message;
			}
			return string.Format(StringResources.GetText066(), StringValue);
		}
	}
}

/// <summary>
/// Per-address trace entry: the address, register and FPU snapshots and the two stack dictionaries
/// are readonly references. The hit count and the selected stack register change and raise
/// notifications.
/// </summary>
public abstract class InstructionTrace : Base2
{
	private readonly ulong address;
	private readonly RegisterSnapshot registers;
	private readonly RegisterFile fpu;
	private StackRegister selectedStackRegister;
	private uint hits;
	private readonly Dictionary<int, long> stackValuesRsp;
	private readonly Dictionary<int, long> stackValuesRbp;

	public abstract void Refresh();

	[Browsable(false)]
	public abstract CodeWriter2 Instruction { get; }

	[TypeConverter(typeof(NumericToStringConverter))]
	public ulong Address
	{
		get { return address; }
	}

	public uint Hits
	{
		get { return hits; }
		// The count is stored at once, but the change notification is queued with BeginInvoke and
		// runs on the dispatcher's thread later. Every assignment notifies, even of the same
		// value, and none is raised when Application.Current is null.
		set
		{
			hits = value;
			Application.Current?.Dispatcher.BeginInvoke(new Action(NotifyHitsChanged));
		}
	}

	[Browsable(false)]
	public RegisterSnapshot Registers
	{
		get { return registers; }
	}

	[Browsable(false)]
	public RegisterFile FPU
	{
		get { return fpu; }
	}

	[Browsable(false)]
	public StackRegister SelectedStackRegister
	{
		get { return selectedStackRegister; }
		// Assigning the current value does nothing. Otherwise two property notifications are
		// raised, after which SelectedStackValues reads from the new selection.
		set
		{
			if (value == selectedStackRegister)
			{
				return;
			}
			selectedStackRegister = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105000284));
			RaisePropertyChanged(ResourceStringTable.GetString(105000312));
		}
	}

	[Browsable(false)]
	public Dictionary<int, long> SelectedStackValues
	{
		get
		{
			// The default StackRegister value selects StackValuesRbp; any other value selects
			// StackValuesRsp.
			if (selectedStackRegister == default)
			{
				return StackValuesRbp;
			}
			return StackValuesRsp;
		}
	}

	[Browsable(false)]
	public Dictionary<int, long> StackValuesRsp
	{
		get { return stackValuesRsp; }
	}

	[Browsable(false)]
	public Dictionary<int, long> StackValuesRbp
	{
		get { return stackValuesRbp; }
	}

	private void NotifyHitsChanged()
	{
		RaisePropertyChanged(ResourceStringTable.GetString(105000086));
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
