using System.Runtime.InteropServices;
using Xunit;

public class MemoryTests
{
    [Fact]
    public void ModuleSessionWithoutAnAllocationHasNothingToRelease()
    {
        // No process is attached: a session that reaches the process would throw here.
        var session = new ModuleSession { Handle = 0, ModuleName = "newmem" };
        session.Validate();
        session.Handle = -1;
        session.Validate();
    }

    [Fact]
    public void RegionInfoHasTheLayoutOfMemoryBasicInformation()
    {
        Assert.Equal(IntPtr.Size == 8 ? 48 : 28, Marshal.SizeOf<NativeMethods2.MemoryRegionInfo>());
        Assert.Equal(IntPtr.Size == 8 ? 24 : 12, (int)Marshal.OffsetOf<NativeMethods2.MemoryRegionInfo>(nameof(NativeMethods2.MemoryRegionInfo.RegionSize)));
    }
}
