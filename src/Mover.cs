public sealed partial class Mover
{
	/// <summary>
	/// Assign, Store2 and Transfer all pass the constant 1 and differ only in the handler they
	/// call: DispatchSecond, DispatchThird and DispatchFourth. The handler and the constant set the
	/// behaviour, so the method name is only a label for that pair.
	/// </summary>
	public void Assign(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		// The operands go through in their declared order, with no null or range check. Any check
		// on target, source or operand has to happen inside DispatchSecond.
		DispatchSecond(target, source, operand, 1);
	}
	/// <summary>
	/// Here both target and source are OperandSpec. As in the other Assign overloads, the third
	/// operand is an OperandRef.
	/// </summary>
	public void Assign(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		// This passes the same 1 as the FlaggedValue-target overload above. Changing the constant
		// in one Assign overload alone would make calls that differ only in target type reach the
		// handler with different codes.
		DispatchSecond(target, source, operand, 1);
	}
	/// <summary>
	/// Where StateFlags is the source, the target is typed FlaggedValue. Assign(flag, state, r)
	/// therefore becomes DispatchSecond(flag, state, r, 1).
	/// </summary>
	public void Assign(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 1);
	}
	/// <summary>
	/// Store2 routes to DispatchThird with 1. It uses the four shapes that every DispatchThird and
	/// DispatchFourth group in this class uses. The source is always a MemoryRegion. The target is
	/// a FlaggedValue or a MemoryRegion, and the third operand is a MemoryRegion or an OperandRef.
	/// </summary>
	public void Store2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		// All four Store2 overloads pass 1 to DispatchThird, so an edit to the constant or the
		// handler needs to be made in all four.
		DispatchThird(target, source, operand, 1);
	}
	/// <summary>
	/// All three operands are MemoryRegion values. Overload resolution picks this form when the
	/// caller's static types are all MemoryRegion.
	/// </summary>
	public void Store2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 1);
	}
	/// <summary>
	/// The only difference from the first Store2 overload is the OperandRef third operand. The
	/// handler receives it unchanged in the third position.
	/// </summary>
	public void Store2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 1);
	}
	/// <summary>
	/// The source stays in the second argument position of the handler in every overload. Swapping
	/// target and source at a call site swaps them in the handler call too, because nothing here
	/// reorders them.
	/// </summary>
	public void Store2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 1);
	}
	/// <summary>
	/// Transfer matches Store2 in operand shapes and constant and differs only by calling
	/// DispatchFourth. For example, Transfer(a, b, c) and Store2(a, b, c) with three MemoryRegion
	/// values hand identical arguments to two different handlers.
	/// </summary>
	public void Transfer(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 1);
	}
	public void Transfer(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		// There is no return value. Any effect of the call lives in DispatchFourth and in whatever
		// state it touches.
		DispatchFourth(target, source, operand, 1);
	}
	public void Transfer(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		// A FlaggedValue target with an OperandRef operand reaches DispatchFourth(target, source,
		// operand, 1) unchanged.
		DispatchFourth(target, source, operand, 1);
	}
	public void Transfer(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// This is the last overload using the constant 1. The same code is split across
		// DispatchSecond, DispatchThird and DispatchFourth by the three names Assign, Store2 and
		// Transfer.
		DispatchFourth(target, source, operand, 1);
	}
	/// <summary>
	/// Copy2 and Copy share Dispatch and 12. The suffix tracks the source type: overloads with a
	/// MemoryRegion source are named Copy2, and those with an OperandSpec or StateFlags source are
	/// named Copy. Both names therefore reach the same handler with the same code.
	/// </summary>
	public void Copy2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		// The constant 12 is shared by Copy and Copy2, Move2, Swap and Exchange2. These map one to
		// one onto Dispatch, DispatchSecond, DispatchThird and DispatchFourth.
		Dispatch(target, source, operand, 12);
	}
	public void Copy2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		// With three MemoryRegion operands, Copy2(a, b, c) becomes Dispatch(a, b, c, 12).
		Dispatch(target, source, operand, 12);
	}
	/// <summary>
	/// This is the first OperandSpec-source form of the group. Here the name drops the 2 even
	/// though the handler and the constant are unchanged from Copy2.
	/// </summary>
	public void Copy(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 12);
	}
	/// <summary>
	/// When the target is itself an OperandSpec, all three arguments are OperandSpec. The only
	/// other target type used in these Dispatch and DispatchSecond groups is FlaggedValue or
	/// MemoryRegion, chosen to match the source.
	/// </summary>
	public void Copy(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 12);
	}
	/// <summary>
	/// Copy(flag, s1, s2) with two StateFlags becomes Dispatch(flag, s1, s2, 12). Giving the same
	/// arguments to Move2 sends them to DispatchSecond instead, with the same 12.
	/// </summary>
	public void Copy(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 12);
	}
	/// <summary>
	/// The ten overloads of each Dispatch and DispatchSecond group follow a fixed order. It starts
	/// with five shapes ending in a non-OperandRef operand, then repeats the source and target
	/// combinations with an OperandRef as the third operand.
	/// </summary>
	public void Copy2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 12);
	}
	public void Copy2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// This mirrors the overload two entries above, apart from its OperandRef third operand.
		// The handler call is otherwise identical.
		Dispatch(target, source, operand, 12);
	}
	public void Copy(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		// This overload and the one below both name OperandSpec as the source. They differ only in
		// the target type, so the caller's declared target type picks between them.
		Dispatch(target, source, operand, 12);
	}
	public void Copy(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 12);
	}
	/// <summary>
	/// This is the last Copy overload, a StateFlags source with an OperandRef. Any new operand
	/// shape added to this group should also pass 12 to Dispatch, or it will diverge from its
	/// siblings.
	/// </summary>
	public void Copy(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 12);
	}
	/// <summary>
	/// Move2 keeps a single name across all ten overloads, unlike the Copy and Copy2 split. The
	/// suffix here says nothing about the operand types.
	/// </summary>
	public void Move2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		// This has the same code as Copy2 and Copy but a different handler, DispatchSecond. Which
		// handler is called is the only thing that separates the two groups.
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 12);
	}
	/// <summary>
	/// OperandSpec source and operand with a FlaggedValue target are forwarded unchanged. No
	/// conversion between operand kinds happens in this class.
	/// </summary>
	public void Move2(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 12);
	}
	/// <summary>
	/// Move2(flag, s1, s2) becomes DispatchSecond(flag, s1, s2, 12). The two StateFlags go through
	/// as the second and third handler arguments.
	/// </summary>
	public void Move2(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		// MemoryRegion source with OperandRef operand is one of the shapes shared by all four
		// handlers. That makes it valid for every name in the 12 family.
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		// An OperandRef paired with an OperandSpec source appears only in the Dispatch and
		// DispatchSecond groups. The DispatchThird and DispatchFourth groups take only
		// MemoryRegion sources.
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 12);
	}
	public void Move2(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		// This closes the Move2 group. Every overload passes 12 to DispatchSecond.
		DispatchSecond(target, source, operand, 12);
	}
	/// <summary>
	/// Swap is the DispatchThird member of the 12 family. Its four overloads have the same shapes
	/// as Store2, so Swap(a, b, c) and Store2(a, b, c) differ only in the code, 12 versus 1.
	/// </summary>
	public void Swap(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 12);
	}
	public void Swap(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		// This becomes DispatchThird(target, source, operand, 12), with three MemoryRegion
		// operands in their declared order.
		DispatchThird(target, source, operand, 12);
	}
	public void Swap(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 12);
	}
	/// <summary>
	/// The target is a MemoryRegion, the same type as the source. That matches the other groups,
	/// where a non-FlaggedValue target has the source's type.
	/// </summary>
	public void Swap(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 12);
	}
	/// <summary>
	/// Exchange2 is the DispatchFourth member of the 12 family. It uses the same four shapes as
	/// Swap and sends them to DispatchFourth.
	/// </summary>
	public void Exchange2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 12);
	}
	public void Exchange2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		// Exchange2(a, b, c) with MemoryRegion values becomes DispatchFourth(a, b, c, 12), the
		// same arguments that Transfer sends with 1.
		DispatchFourth(target, source, operand, 12);
	}
	public void Exchange2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 12);
	}
	public void Exchange2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// This closes the 12 family. Edits to the code value for this family have to touch Copy,
		// Copy2, Move2, Swap and Exchange2 together.
		DispatchFourth(target, source, operand, 12);
	}
	/// <summary>
	/// Merge2, Blend, Combine2 and Join2 form the family that passes 28. Their handlers follow the
	/// same order as the 12 family: Dispatch, DispatchSecond, DispatchThird and DispatchFourth.
	/// </summary>
	public void Merge2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		// Dispatch receives 28 here. Merge2(a, b, c) with three MemoryRegion values becomes
		// Dispatch(a, b, c, 28).
		Dispatch(target, source, operand, 28);
	}
	public void Merge2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 28);
	}
	/// <summary>
	/// Unlike Copy, Merge2 keeps the 2 suffix on its OperandSpec and StateFlags overloads. The
	/// suffix therefore carries no fixed meaning across groups.
	/// </summary>
	public void Merge2(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 28);
	}
	public void Merge2(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 28);
	}
	/// <summary>
	/// The FlaggedValue target takes a StateFlags source and a StateFlags operand. The arguments
	/// are forwarded unchanged with 28.
	/// </summary>
	public void Merge2(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 28);
	}
	public void Merge2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 28);
	}
	public void Merge2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// MemoryRegion target and source with an OperandRef operand become Dispatch(target,
		// source, operand, 28).
		Dispatch(target, source, operand, 28);
	}
	public void Merge2(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 28);
	}
	public void Merge2(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 28);
	}
	/// <summary>
	/// This is the last Merge2 overload. All ten pass 28 to Dispatch.
	/// </summary>
	public void Merge2(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 28);
	}
	/// <summary>
	/// Blend is the DispatchSecond member of the 28 family. It has the same ten shapes as Move2 and
	/// differs from it only in the code.
	/// </summary>
	public void Blend(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	public void Blend(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	/// <summary>
	/// Blend(flag, p, q) with OperandSpec values becomes DispatchSecond(flag, p, q, 28). Move2 with
	/// the same arguments sends 12 instead.
	/// </summary>
	public void Blend(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	public void Blend(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	/// <summary>
	/// Both StateFlags go through unchanged as the second and third handler arguments. No check on
	/// them happens here.
	/// </summary>
	public void Blend(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	public void Blend(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	public void Blend(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	/// <summary>
	/// A FlaggedValue target with an OperandSpec source and an OperandRef operand is forwarded to
	/// DispatchSecond with 28.
	/// </summary>
	public void Blend(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	public void Blend(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 28);
	}
	public void Blend(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		// This ends the Blend group. Keep all ten overloads on DispatchSecond and 28 so calls that
		// differ only in operand types behave alike.
		DispatchSecond(target, source, operand, 28);
	}
	/// <summary>
	/// Combine2 is the DispatchThird member of the 28 family. As in every DispatchThird group, its
	/// source is a MemoryRegion.
	/// </summary>
	public void Combine2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 28);
	}
	public void Combine2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 28);
	}
	public void Combine2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		// This becomes DispatchThird(target, source, operand, 28), with a FlaggedValue target and
		// an OperandRef operand.
		DispatchThird(target, source, operand, 28);
	}
	public void Combine2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 28);
	}
	/// <summary>
	/// Join2 is the DispatchFourth member of the 28 family. Join2(a, b, c) and Transfer(a, b, c)
	/// differ only in the code, 28 versus 1.
	/// </summary>
	public void Join2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 28);
	}
	public void Join2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 28);
	}
	public void Join2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 28);
	}
	public void Join2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// This closes the 28 family. A MemoryRegion target with an OperandRef operand reaches
		// DispatchFourth with 28.
		DispatchFourth(target, source, operand, 28);
	}
	/// <summary>
	/// Append2, Attach and Attach2, Insert2 and Prepend form the family that passes 20. The same
	/// order of Dispatch, DispatchSecond, DispatchThird and DispatchFourth applies.
	/// </summary>
	public void Append2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		// Append2(a, b, c) with three MemoryRegion values becomes Dispatch(a, b, c, 20).
		Dispatch(target, source, operand, 20);
	}
	public void Append2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 20);
	}
	public void Append2(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 20);
	}
	/// <summary>
	/// An all-OperandSpec call is forwarded as is to Dispatch with 20.
	/// </summary>
	public void Append2(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 20);
	}
	public void Append2(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 20);
	}
	public void Append2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		// A MemoryRegion source with an OperandRef operand is valid for all four handlers. Here it
		// goes to Dispatch.
		Dispatch(target, source, operand, 20);
	}
	public void Append2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 20);
	}
	public void Append2(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 20);
	}
	public void Append2(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 20);
	}
	public void Append2(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		// This is the last Append2 overload. Every member of the group passes 20 to Dispatch.
		Dispatch(target, source, operand, 20);
	}
	/// <summary>
	/// Attach2 and Attach split one DispatchSecond group by source type, as Copy2 and Copy do.
	/// MemoryRegion sources use Attach2, and OperandSpec or StateFlags sources use Attach. Both
	/// names send 20.
	/// </summary>
	public void Attach2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	/// <summary>
	/// Dropping the 2 from the name does not change the handler or the code. Attach(flag, p, q)
	/// reaches DispatchSecond with 20, exactly as Attach2 does.
	/// </summary>
	public void Attach(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	/// <summary>
	/// Attach(flag, s1, s2) with StateFlags becomes DispatchSecond(flag, s1, s2, 20).
	/// </summary>
	public void Attach(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// MemoryRegion target and source with an OperandRef operand go to DispatchSecond with 20
		// under the Attach2 name.
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 20);
	}
	public void Attach(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		// This ends the Attach and Attach2 group. All ten overloads pass 20 to DispatchSecond.
		DispatchSecond(target, source, operand, 20);
	}
	/// <summary>
	/// Insert2 is the DispatchThird member of the 20 family. It accepts only a MemoryRegion source,
	/// like every DispatchThird group.
	/// </summary>
	public void Insert2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 20);
	}
	public void Insert2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 20);
	}
	public void Insert2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		// This becomes DispatchThird(target, source, operand, 20), with a FlaggedValue target and
		// an OperandRef operand.
		DispatchThird(target, source, operand, 20);
	}
	public void Insert2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 20);
	}
	/// <summary>
	/// Prepend is the DispatchFourth member of the 20 family. It has the same four shapes as
	/// Insert2.
	/// </summary>
	public void Prepend(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 20);
	}
	public void Prepend(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 20);
	}
	public void Prepend(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 20);
	}
	public void Prepend(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		// This closes the 20 family. Changing its code requires matching edits in Append2, Attach,
		// Attach2, Insert2 and Prepend.
		DispatchFourth(target, source, operand, 20);
	}
	/// <summary>
	/// Replace, Overwrite, Update and Refresh form the family that passes 4. Again the handlers
	/// follow the Dispatch, DispatchSecond, DispatchThird and DispatchFourth order.
	/// </summary>
	public void Replace(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		// Replace(a, b, c) with three MemoryRegion values becomes Dispatch(a, b, c, 4).
		Dispatch(target, source, operand, 4);
	}
	public void Replace(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		// The StateFlags source and StateFlags operand are forwarded unchanged to Dispatch with 4.
		Dispatch(target, source, operand, 4);
	}
	public void Replace(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 4);
	}
	public void Replace(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		// This is the last Replace overload. All ten pass 4 to Dispatch.
		Dispatch(target, source, operand, 4);
	}
	/// <summary>
	/// Overwrite is the DispatchSecond member of the 4 family. Overwrite(a, b, c) and Replace(a, b,
	/// c) differ only in the handler.
	/// </summary>
	public void Overwrite(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	/// <summary>
	/// A FlaggedValue target with a MemoryRegion source and an OperandRef operand becomes
	/// DispatchSecond(target, source, operand, 4).
	/// </summary>
	public void Overwrite(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 4);
	}
	public void Overwrite(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		// This ends the Overwrite group. All ten overloads pass 4 to DispatchSecond.
		DispatchSecond(target, source, operand, 4);
	}
	/// <summary>
	/// Update is the DispatchThird member of the 4 family. It uses the same four
	/// MemoryRegion-source shapes as Store2, Swap and the other DispatchThird groups.
	/// </summary>
	public void Update(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 4);
	}
	public void Update(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 4);
	}
	public void Update(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 4);
	}
	public void Update(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 4);
	}
	/// <summary>
	/// Refresh is the DispatchFourth member of the 4 family. Refresh(a, b, c) becomes
	/// DispatchFourth(a, b, c, 4).
	/// </summary>
	public void Refresh(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 4);
	}
	public void Refresh(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 4);
	}
	public void Refresh(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 4);
	}
	public void Refresh(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 4);
	}
	/// <summary>
	/// Apply, Commit, Stage and Queue form the family that passes 25, spread over the four handlers
	/// in the usual order.
	/// </summary>
	public void Apply(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 25);
	}
	/// <summary>
	/// Apply(flag, s1, s2) with StateFlags becomes Dispatch(flag, s1, s2, 25).
	/// </summary>
	public void Apply(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 25);
	}
	public void Apply(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 25);
	}
	/// <summary>
	/// Commit is the DispatchSecond member of the 25 family. Its ten shapes match those of Apply.
	/// </summary>
	public void Commit(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	public void Commit(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 25);
	}
	/// <summary>
	/// Stage is the DispatchThird member of the 25 family. Only MemoryRegion sources are accepted.
	/// </summary>
	public void Stage(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 25);
	}
	public void Stage(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 25);
	}
	public void Stage(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 25);
	}
	public void Stage(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 25);
	}
	/// <summary>
	/// Queue is the DispatchFourth member of the 25 family. Queue(a, b, r) with an OperandRef
	/// becomes DispatchFourth(a, b, r, 25).
	/// </summary>
	public void Queue(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 25);
	}
	public void Queue(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 25);
	}
	public void Queue(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 25);
	}
	public void Queue(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 25);
	}
	/// <summary>
	/// Push2, Pull, Fetch2 and Load2 form the family that passes 9, in the same handler order as
	/// the other families.
	/// </summary>
	public void Push2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		// A MemoryRegion source with an OperandRef operand goes to Dispatch with 9.
		Dispatch(target, source, operand, 9);
	}
	public void Push2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 9);
	}
	public void Push2(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 9);
	}
	/// <summary>
	/// Pull is the DispatchSecond member of the 9 family. It takes the ten shapes without any name
	/// suffix.
	/// </summary>
	public void Pull(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	public void Pull(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 9);
	}
	/// <summary>
	/// Fetch2 is the DispatchThird member of the 9 family. Fetch2(a, b, c) becomes DispatchThird(a,
	/// b, c, 9).
	/// </summary>
	public void Fetch2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 9);
	}
	public void Fetch2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 9);
	}
	public void Fetch2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 9);
	}
	public void Fetch2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 9);
	}
	/// <summary>
	/// Load2 is the DispatchFourth member of the 9 family. It closes that family with the four
	/// MemoryRegion-source shapes.
	/// </summary>
	public void Load2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 9);
	}
	public void Load2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 9);
	}
	public void Load2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 9);
	}
	public void Load2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 9);
	}
	/// <summary>
	/// Save2, Persist, Flush and Reset2 form the family that passes 26, in the usual handler order.
	/// </summary>
	public void Save2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 26);
	}
	public void Save2(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 26);
	}
	/// <summary>
	/// Persist is the DispatchSecond member of the 26 family. Persist(flag, p, r) with an
	/// OperandSpec and an OperandRef becomes DispatchSecond(flag, p, r, 26).
	/// </summary>
	public void Persist(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	public void Persist(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 26);
	}
	/// <summary>
	/// Flush is the DispatchThird member of the 26 family, and Reset2 below is its DispatchFourth
	/// member.
	/// </summary>
	public void Flush(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 26);
	}
	public void Flush(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 26);
	}
	public void Flush(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 26);
	}
	public void Flush(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 26);
	}
	public void Reset2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 26);
	}
	public void Reset2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 26);
	}
	public void Reset2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 26);
	}
	public void Reset2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 26);
	}
	/// <summary>
	/// Reload, Restore, Rebuild and Reindex form the family that passes 10. Restore(a, b, c) and
	/// Reload(a, b, c) differ only in the handler.
	/// </summary>
	public void Reload(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Reload(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 10);
	}
	public void Restore(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	public void Restore(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 10);
	}
	/// <summary>
	/// Rebuild and Reindex are the DispatchThird and DispatchFourth members of the 10 family. Both
	/// accept only a MemoryRegion source.
	/// </summary>
	public void Rebuild(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 10);
	}
	public void Rebuild(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 10);
	}
	public void Rebuild(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 10);
	}
	public void Rebuild(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 10);
	}
	public void Reindex(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 10);
	}
	public void Reindex(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 10);
	}
	public void Reindex(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 10);
	}
	public void Reindex(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 10);
	}
	/// <summary>
	/// Clone, Duplicate, Mirror2 and Sync form the family that passes 22. Clone(a, b, c) becomes
	/// Dispatch(a, b, c, 22).
	/// </summary>
	public void Clone(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Clone(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 22);
	}
	public void Duplicate(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	public void Duplicate(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		DispatchSecond(target, source, operand, 22);
	}
	/// <summary>
	/// Mirror2 is the DispatchThird member of the 22 family, and Sync is its DispatchFourth member.
	/// </summary>
	public void Mirror2(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 22);
	}
	public void Mirror2(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchThird(target, source, operand, 22);
	}
	public void Mirror2(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 22);
	}
	public void Mirror2(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchThird(target, source, operand, 22);
	}
	public void Sync(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 22);
	}
	public void Sync(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchFourth(target, source, operand, 22);
	}
	public void Sync(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 22);
	}
	public void Sync(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		DispatchFourth(target, source, operand, 22);
	}
	/// <summary>
	/// Align passes 6 to Dispatch across the same ten shapes as the other Dispatch groups.
	/// </summary>
	public void Align(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(FlaggedValue target, StateFlags source, StateFlags operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(FlaggedValue target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(MemoryRegion target, MemoryRegion source, OperandRef operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(FlaggedValue target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(OperandSpec target, OperandSpec source, OperandRef operand)
	{
		Dispatch(target, source, operand, 6);
	}
	public void Align(FlaggedValue target, StateFlags source, OperandRef operand)
	{
		Dispatch(target, source, operand, 6);
	}
	/// <summary>
	/// Balance passes 6 to DispatchSecond. Its overloads follow the order used by the other
	/// DispatchSecond groups: the two MemoryRegion-source shapes first, then the OperandSpec forms.
	/// </summary>
	public void Balance(FlaggedValue target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 6);
	}
	public void Balance(MemoryRegion target, MemoryRegion source, MemoryRegion operand)
	{
		DispatchSecond(target, source, operand, 6);
	}
	public void Balance(FlaggedValue target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 6);
	}
	/// <summary>
	/// An all-OperandSpec call is forwarded unchanged to DispatchSecond with 6.
	/// </summary>
	public void Balance(OperandSpec target, OperandSpec source, OperandSpec operand)
	{
		DispatchSecond(target, source, operand, 6);
	}
}
