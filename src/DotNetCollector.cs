/*
 * The .NET runtime of the attached process: it uses .NET while the CLR (clr.dll or coreclr.dll)
 * is loaded. The module list is read once and read anew by RefreshStxData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App;

internal sealed class DotNetCollector
{
    private readonly ProcessMemoryManager modules;
    private List<ModuleInfo> loaded;

    public DotNetCollector(ProcessMemoryManager modules)
    {
        this.modules = modules;
        this.loaded = modules.GetAllModules().ToList();
    }

    public bool UsesDotNet => loaded.Any(module => IsRuntime(System.IO.Path.GetFileName(module.FilePath)));

    public Task RefreshStxData()
    {
        return Task.Run(() => loaded = modules.GetAllModules().ToList());
    }

    private static bool IsRuntime(string name)
    {
        return name.Equals("clr.dll", StringComparison.OrdinalIgnoreCase) || name.Equals("coreclr.dll", StringComparison.OrdinalIgnoreCase);
    }
}
