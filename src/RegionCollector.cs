/*
 * Builds the list of memory chunks to scan from the analyzed process's regions. Regions are
 * filtered by address range, accessibility, mapped type and three protection filters. Oversized
 * regions are split in two. The result is sorted with the largest chunks first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using PageProtection = NativeMethods2.PageProtection;
using RegionType = NativeMethods2.RegionType;

internal static class RegionCollector
{
	private const PageFlag Excluded = (PageFlag)1;

	private const PageFlag Required = (PageFlag)2;

	private const PageProtection AccessibleMask = (PageProtection)0xFEu;

	private const PageProtection WritableMask = (PageProtection)0xCCu;

	private const PageProtection ExecutableMask = (PageProtection)0xF0u;

	private const PageProtection CopyOnWriteMask = (PageProtection)0x88u;

	private const RegionType MappedRegion = (RegionType)0x40000u;

	public static void CollectRegions(ScanOptionsBase memoryRegion, out List<ChunkBuffer> chunks)
	{
		chunks = new List<ChunkBuffer>();
		foreach (MemoryRegionView view in ProcessAnalyzer.Instance.Modules.GetRegions())
		{
			// Skips regions lying wholly outside the requested range. A region whose end equals
			// the start address is kept.
			if (view.GetEndAddress() < memoryRegion.StartAddressRaw || view.GetBaseAddress() >= memoryRegion.EndAddressRaw)
			{
				continue;
			}
			if ((view.Protection & AccessibleMask) == 0)
			{
				continue;
			}
			// Only an Excluded setting filters mapped regions here. Any other Mapped value keeps
			// them.
			if (memoryRegion.Mapped == Excluded && view.MemoryType == MappedRegion)
			{
				continue;
			}
			if (!MatchesFilter(memoryRegion.Writeable, (view.Protection & WritableMask) != 0) || !MatchesFilter(memoryRegion.Executable, (view.Protection & ExecutableMask) != 0) || !MatchesFilter(memoryRegion.CopyOnWrite, (view.Protection & CopyOnWriteMask) != 0))
			{
				continue;
			}
			if (view.GetRegionSize() > int.MaxValue)
			{
				// Splits sizes above int.MaxValue in two, and the second half takes the remainder.
				// For example, 4,294,967,297 becomes 2,147,483,648 and 2,147,483,649, starting at
				// base plus the first half.
				long half = Math.DivRem(view.GetRegionSize(), 2L, out long remainder);
				chunks.Add(new ChunkBuffer(view.GetBaseAddress(), (uint)half, memoryRegion.ValueType));
				chunks.Add(new ChunkBuffer(view.GetBaseAddress() + half, (uint)half + (uint)remainder, memoryRegion.ValueType));
			}
			else
			{
				chunks.Add(new ChunkBuffer(view.GetBaseAddress(), (uint)view.GetRegionSize(), memoryRegion.ValueType));
			}
		}
		// Longest chunks come first in the returned list.
		chunks = chunks.OrderByDescending((ChunkBuffer chunk) => chunk.Length).ToList();
	}

	/// <summary>
	/// Excluded requires the attribute to be absent and Required requires it to be present. Any
	/// other value accepts both.
	/// </summary>
	private static bool MatchesFilter(PageFlag filter, bool hasAttribute)
	{
		if (filter == Excluded)
		{
			return !hasAttribute;
		}
		if (filter == Required)
		{
			return hasAttribute;
		}
		return true;
	}
}
