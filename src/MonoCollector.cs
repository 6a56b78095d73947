/*
 * The Unity runtime of the attached process: IL2CPP when GameAssembly.dll is loaded, Mono when a
 * mono runtime library is. Il2cppSymbols holds the method addresses read from the IL2CPP metadata.
 */
using System;
using App;

internal sealed class MonoCollector
{
    private readonly ProcessMemoryManager modules;

    public MonoCollector(ProcessMemoryManager modules)
    {
        this.modules = modules;
    }

    public bool UsesIL2Cpp => modules.FindModuleByName(name => name.Equals("GameAssembly.dll", StringComparison.OrdinalIgnoreCase)) != null;

    public bool UsesMono => FindMonoRuntime() != null;

    /// <summary>Set once the IL2CPP metadata has been dumped for this process.</summary>
    public bool HasIl2cppDumped { get; set; }

    public SymbolMap Il2cppSymbols { get; } = new SymbolMap();

    /// <summary>
    /// True when the mono runtime library is loaded and its image in memory starts with the "MZ"
    /// header of a loaded executable image.
    /// </summary>
    public unsafe bool MonoRuntimeImageValid()
    {
        ModuleInfo runtime = FindMonoRuntime();
        if (runtime == null)
            return false;
        ushort header;
        return NativeMethods2.ReadProcessMemory(ProcessAnalyzer.Instance.TargetProcess.NativeProcess.Handle, (nint)runtime.GetBaseAddress(), (byte*)&header, sizeof(ushort), out nint read)
            && read == sizeof(ushort) && header == 0x5A4D;
    }

    private ModuleInfo FindMonoRuntime()
    {
        return modules.FindModuleByName(name => name.StartsWith("mono", StringComparison.OrdinalIgnoreCase) && name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase));
    }
}
