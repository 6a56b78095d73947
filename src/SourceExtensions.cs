/*
 * Extension methods on ScreenElement. ToBuilder returns the element itself when it is already an
 * ItemSet2, and otherwise wraps it in a new ItemSet2. The two Append methods then pass each array
 * item to that builder's RemoveItems, one item at a time.
 */
using App;

public static class SourceExtensions
{
	public static ItemSet2 ToBuilder(this ScreenElement element)
	{
		ItemSet2 builder = element as ItemSet2;
		if (builder == null)
		{
			// The new builder copies the element's owner, edit sessions and layer, and takes the legacy
			// containment check as its bound flag.
			bool isBound = IsBoundLegacy(element);
			ItemSet2 created = new ItemSet2(element.GetOwner(), isBound, element.GetEditSessions());
			created.SetLayer(element.GetLayoutElement());
			builder = created;
		}
		return builder;
	}

	public static ItemSet2 AppendAllFragments(this ScreenElement element, Fragment[] fragments)
	{
		ItemSet2 builder = ToBuilder(element);
		foreach (Fragment fragment in fragments)
		{
			builder.RemoveItems(new Fragment[] { fragment });
		}
		return builder;
	}

	public static ItemSet2 AppendAllElements(this ScreenElement element, EditSession[] sessions)
	{
		ItemSet2 builder = ToBuilder(element);
		foreach (EditSession session in sessions)
		{
			builder.RemoveItems(new EditSession[] { session });
		}
		return builder;
	}

	/// <summary>
	/// An element with no owner always counts as unbound; otherwise the owner's Contains decides.
	/// </summary>
	public static bool IsBound(this ScreenElement element)
	{
		ContainerBase owner = element.GetOwner();
		if (owner == null)
		{
			return false;
		}
		return owner.Contains(element);
	}

	/// <summary>
	/// This matches IsBound but asks ContainsLegacy instead; ToBuilder relies on this variant.
	/// </summary>
	public static bool IsBoundLegacy(this ScreenElement element)
	{
		ContainerBase owner = element.GetOwner();
		if (owner == null)
		{
			return false;
		}
		return owner.ContainsLegacy(element);
	}
}
