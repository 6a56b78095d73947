/*
 * What the analyzer knows of the attached process beyond its memory: the managed runtime it runs
 * (Mono or IL2CPP, .NET) and its symbols. Each is made on Attach and let go in DisposeComponents.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace App
{
    internal sealed partial class ProcessAnalyzer
    {
        /// <summary>The Mono/IL2CPP runtime of the attached process, or null when nothing is attached.</summary>
        public MonoCollector Mono { get; private set; }

        /// <summary>The .NET runtime of the attached process, or null when nothing is attached.</summary>
        public DotNetCollector DotNetCollector { get; private set; }

        /// <summary>The symbols of the attached process, or null when nothing is attached.</summary>
        public SymbolCache SymbolHandler { get; private set; }

        private void AttachComponents()
        {
            Mono = new MonoCollector(Modules);
            DotNetCollector = new DotNetCollector(Modules);
            SymbolHandler = new SymbolCache();
        }

        private void DetachComponents()
        {
            SymbolHandler?.Dispose();
            SymbolHandler = null;
            Mono = null;
            DotNetCollector = null;
        }
    }

    internal sealed partial class ProcessMemoryManager
    {
        /// <summary>The modules loaded in the process, read anew; none once it has exited.</summary>
        public IEnumerable<ModuleInfo> GetAllModules()
        {
            var modules = new List<ModuleInfo>();
            try
            {
                process.Refresh();
                foreach (ProcessModule module in process.Modules)
                    modules.Add(new ModuleInfo(module.FileName, module.BaseAddress));
            }
            catch (InvalidOperationException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            return modules;
        }

        /// <summary>The loaded module whose file name passes the test, or null.</summary>
        internal ModuleInfo FindModuleByName(Func<string, bool> isMatch)
        {
            return GetAllModules().FirstOrDefault(module => isMatch(System.IO.Path.GetFileName(module.FilePath)));
        }
    }
}
