/*
 * Pairs an enum value with its display text; both can be set freely.
 */
using System;

public sealed class EnumOption
{
	public string Description { get; set; }

	public Enum Value { get; set; }
}
