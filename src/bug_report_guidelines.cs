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

public sealed class JitterEffect : GeometryEffect
{
	private readonly long seed;

	protected override GeometryEffect CreateEmpty()
	{
		return new JitterEffect();
	}

	/// <summary>
	/// Index 0 is never moved, so each sampled run keeps its first point. Each other point moves by
	/// a NextCentered value scaled by radius along its tangent, and by a NextUniform value in
	/// 0..radius along the tangent's perpendicular (-Y, X).
	/// </summary>
	private static void ApplyJitter(JitterRandom random, double radius, IList<Point> points, IList<Vector> unitTangents)
	{
		int count = points.Count;
		int num = 1;
		while (num < count)
		{
			double num2 = random.NextUniform(0.0, radius);
			double num3 = random.NextCentered(-0.5, 0.5) * radius;
			Point point = points[num];
			Vector vector = unitTangents[num];
			Vector vector2 = unitTangents[num];
			Point point2 = points[num];
			Vector vector3 = unitTangents[num];
			Vector vector4 = unitTangents[num];
			points[num] = new Point(point.X + vector.X * num3 - vector2.Y * num2, point2.Y + vector3.X * num2 + vector4.Y * num3);
			num++;
		}
	}

	/// <summary>
	/// Any JitterEffect counts as equivalent, whatever its seed.
	/// </summary>
	public override bool IsEquivalentTo(GeometryEffect entity)
	{
		return entity is JitterEffect;
	}

	/// <summary>
	/// Yields the figure's segments as beziers and tracks the last control point. A closed figure
	/// then gets an extra bezier from that point back to StartPoint.
	/// </summary>
	private IEnumerable<BezierGeometry> GetBezierSegments(PathFigure figure)
	{
		Point lastPoint = figure.StartPoint;
		foreach (StartedSegment entry in PathFigureExtensions.GetSegmentEntries(figure))
		{
			foreach (BezierGeometry bezier in PathSegmentHelper.ToBezierSegments(entry.GetSegment(), entry.GetStartPoint()))
			{
				yield return bezier;
				lastPoint = bezier.GetControlPoints().Last();
			}
		}
		if (figure.IsClosed)
		{
			yield return BezierGeometry.Create(lastPoint, figure.StartPoint);
		}
	}

	/// <summary>
	/// Geometry that cannot be turned into a PathGeometry is stored unchanged, and false is
	/// returned.
	/// </summary>
	protected override bool ApplyGeometry(Geometry geometry)
	{
		bool result = false;
		PathGeometry pathGeometry = GeometryExtensions2.ToPathGeometry(geometry);
		if (pathGeometry != null)
		{
			return result | ApplyPathGeometry(pathGeometry);
		}
		m_geometry = geometry;
		return result;
	}

	private bool ApplyPathGeometry(PathGeometry path)
	{
		bool changed = false;
		// Reuses m_geometry when it is already a PathGeometry, and resizes its figure list to
		// match the input, so output figure i always mirrors input figure i.
		changed |= PointMath.Ensure<PathGeometry>(out PathGeometry value, ref m_geometry, () => new PathGeometry());
		changed |= CollectionExtensions.TruncateTo<PathFigure>(value.Figures, path.Figures.Count, () => new PathFigure());
		// A new JitterRandom is built from seed on every call rather than kept between calls.
		JitterRandom random = new JitterRandom(seed);
		for (int i = 0; i < path.Figures.Count; i++)
		{
			PathFigure current = path.Figures[i];
			bool isClosed = current.IsClosed;
			bool isFilled = current.IsFilled;
			// A figure with no segments keeps only its start point, and its output segments are
			// cleared.
			if (current.Segments.Count == 0)
			{
				changed |= CollectionExtensions.SetIfChanged(value.Figures[i], PathFigure.StartPointProperty, current.StartPoint);
				changed |= CollectionExtensions.TruncateTo<PathSegment>(value.Figures[i].Segments, 0, null);
				continue;
			}
			List<Point> list = new List<Point>(current.Segments.Count * 3);
			foreach (BezierGeometry segment in GetBezierSegments(current))
			{
				List<Point> list2 = new List<Point>
				{
					segment.GetControlPoints()[0]
				};
				segment.Flatten(list2, 0.0, null);
				SplineCurve flattener = new SplineCurve(list2);
				// Segments of length 4 or less are copied without jitter. Longer ones are sampled
				// about every 8 units, with at least 2 samples. For example, length 30 gives
				// ceil(3.75) = 4 samples, step 7.5 and jitter radius 0.9375. Length 5 gives 2
				// samples, step 2.5.
				if (list2.Count > 1 && flattener.GetTotalLength() > 4.0)
				{
					double num = flattener.GetTotalLength() / 8.0;
					int sampleCount = (int)Math.Max(2.0, Math.Ceiling(num));
					double step = flattener.GetTotalLength() / sampleCount;
					double tolerance = step / 8.0;
					List<Point> samplePoints = new List<Point>(sampleCount);
					List<Vector> sampleNormals = new List<Vector>(sampleCount);
					int sampleIndex = 0;
					// Returning NaN stops the walk, either at the curve end or once sampleCount
					// samples exist. Non-sample parts pass their offset back. Each sample records
					// a point and its tangent, then asks for the next one step further on.
					SegmentMath.ProcessSegments(flattener, 0.0, 0.0, part =>
					{
						if (part.GetCurve() == Curve.End)
						{
							return double.NaN;
						}
						if (part.GetCurve() != Curve.Sample)
						{
							return part.GetOffset();
						}
						if (sampleIndex++ == sampleCount)
						{
							return double.NaN;
						}
						samplePoints.Add(part.InterpolatePoint(flattener.GetPoints()));
						sampleNormals.Add(part.GetTransform(flattener, 0.0));
						return step;
					});
					ApplyJitter(random, tolerance, samplePoints, sampleNormals);
					list.AddRange(samplePoints);
				}
				else
				{
					list.AddRange(list2);
					// The copied segment's end point is dropped. An open figure gets its final
					// point appended after the loop, and a closed figure ends with the closing
					// segment.
					CollectionExtensions.RemoveLast(list);
				}
			}
			if (!isClosed)
			{
				list.Add(PathSegmentHelper.GetLastPoint(current.Segments.Last()));
			}
			changed |= PathFigureExtensions.SetPolyFigure(value.Figures[i], list, isClosed, isFilled);
		}
		if (changed)
		{
			// On change, the geometry is passed through PassThroughGeometry before being stored.
			m_geometry = GeometryExtensions2.PassThroughGeometry(m_geometry);
		}
		return changed;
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
