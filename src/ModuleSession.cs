/*
 * Reserves one memory region in the analyzed process and frees it again. Load allocates at Address
 * with Flags and LoadOptions, keeps the returned handle and reads the region size back. Validate
 * releases that handle and throws if the release fails.
 */
using App;

internal sealed class ModuleSession
{
    public long Handle;
    public string ModuleName;
    public int Flags;
    public long Address;
    public string ModulePath;
    public NativeMethods2.AllocationOptions LoadOptions;
    public bool IsLoaded;
    public long Size;

    public void Load()
    {
        Handle = ProcessAnalyzer.Instance.Modules.AllocateMemory(Address, Flags, LoadOptions);
        NativeMethods2.MemoryRegionInfo region = ProcessAnalyzer.Instance.Modules.GetRegionInfo(Handle);
        Size = region.RegionSize;
    }
    
    public void Validate()
    {
        // A handle of zero or less means nothing was allocated, so there is nothing to release.
        if (Handle <= 0)
            return;

        if (!ProcessAnalyzer.Instance.Modules.ReleaseMemory(Handle, true))
            throw new StatusCodeException(-1, string.Format(StringResources.GetText302(), ModuleName));
    }
}
