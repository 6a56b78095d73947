/// <summary>One region of another process's address space, as VirtualQueryEx describes it.</summary>
internal sealed class MemoryRegionView
{
	private readonly NativeMethods2.MemoryRegionInfo info;

	public MemoryRegionView(NativeMethods2.MemoryRegionInfo info)
	{
		this.info = info;
	}

	public NativeMethods2.PageProtection Protection => (NativeMethods2.PageProtection)info.Protect;

	public NativeMethods2.RegionType MemoryType => (NativeMethods2.RegionType)info.Type;

	public long GetBaseAddress()
	{
		return info.BaseAddress;
	}

	public long GetRegionSize()
	{
		return info.RegionSize;
	}

	/// <summary>The first address after the region.</summary>
	public long GetEndAddress()
	{
		return GetBaseAddress() + GetRegionSize();
	}
}
