/*
 * Holds the module entries for the attached process in ascending image-base order, along with
 * loaded type data, user-defined symbols and global defines. LoadSymbolsAsync rebuilds the entries
 * on a worker thread, and FindSymbol's binary search relies on the order that rebuild produces.
 * Name lookups try IL2CPP symbols first, then custom symbols, then the module entries. IsBusy is
 * set around each load and raises BusyChanged when a load finishes.
 */
using App;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

public sealed class SymbolCache : ViewModelBase, IAnalyzerComponent, IDisposable
{
    public ItemCollection4<ModuleEntry> Symbols => _Symbols;
    private readonly ItemCollection4<ModuleEntry> _Symbols = new();

    public ItemCollection4<NamedInstruction> Types
    {
        get => _Types;
        internal set => _Types = value;
    }
    private ItemCollection4<NamedInstruction> _Types = new();

    public ConcurrentDictionary<string, long> CustomSymbols => _CustomSymbols;
    private readonly ConcurrentDictionary<string, long> _CustomSymbols = new(StringComparer.InvariantCultureIgnoreCase);

    public ConcurrentDictionary<string, string> GlobalDefines => _GlobalDefines;
    private readonly ConcurrentDictionary<string, string> _GlobalDefines = new(StringComparer.InvariantCultureIgnoreCase);

    public event EventHandler BusyChanged;
    public bool IsBusy
    {
        get => _IsBusy;
        set
        {
            // Setting the same value again returns early, so no event or notification is raised.
            if (value == _IsBusy)
                return;

            _IsBusy = value;

            // BusyChanged fires only on the change from true to false, with a null sender, while
            // PropertyChanged fires on both changes.
            if (!value)
                BusyChanged?.Invoke(null, new());

            OnPropertyChanged(nameof(IsBusy));
        }
    }
    private bool _IsBusy = false;

    /// <summary>
    /// Symbols are always reloaded first. The result is false only when a dump is requested, the
    /// process uses Mono rather than IL2CPP, and the runtime image is invalid; in that case the
    /// .NET refresh is also skipped.
    /// </summary>
    public async Task<bool> RefreshAsync(bool includeSymbols, bool dumpIl2cpp, bool includeDotNet)
    {
        await LoadSymbolsAsync(includeSymbols);

        if (dumpIl2cpp)
        {
            if (ProcessAnalyzer.Instance.Mono?.UsesIL2Cpp == true)
            {
                ProcessAnalyzer.Instance.Mono.HasIl2cppDumped = true;
            }
            else if (ProcessAnalyzer.Instance.Mono?.UsesMono == true && !ProcessAnalyzer.Instance.Mono.MonoRuntimeImageValid())
            {
                Logger.LogWarning("Mono runtime is not valid.");
                return false;
            }
        }

        if (includeDotNet && ProcessAnalyzer.Instance.DotNetCollector?.UsesDotNet == true)
            await ProcessAnalyzer.Instance.DotNetCollector.RefreshStxData();

        return true;
    }

    public void LoadModuleSymbols(ModuleInfo module)
    {
        // A call made while another load is running returns at once and loads nothing.
        if (IsBusy)
            return;

        if (module == null)
            throw new Exception(StringResources.GetText351());

        try
        {
            IsBusy = true;

            // Entries already in the list are skipped, and new ones are appended at the end of the
            // list.
            foreach (var symbol in SymbolFileReader.LoadSymbols(module, true))
            {
                if (Symbols.Contains(symbol))
                    continue;

                Symbols.Add(symbol);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format(StringResources.GetText350(), ex.Message));
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task LoadSymbolsAsync(bool includeAll)
    {
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            IsBusy = true;
            // The list stays empty until the background work completes.
            Symbols.Clear();

            // Keying by image base keeps entries in ascending order and drops later entries that
            // share a base, so the first one loaded wins.
            var sortedList = new SortedList<long, ModuleEntry>();

            await Task.Run(() =>
            {
                foreach (var module in ProcessAnalyzer.Instance.Modules.GetAllModules())
                {
                    try
                    {
                        // If one module's symbols throw, that module is skipped and the loop
                        // carries on with the rest.
                        var mdlSymbols = SymbolFileReader.LoadSymbols(module, includeAll);

                        foreach (var mdlSymbol in mdlSymbols)
                        {
                            if (!sortedList.ContainsKey(mdlSymbol.ImageBase))
                                sortedList.Add(mdlSymbol.ImageBase, mdlSymbol);
                        }
                    }
                    catch { }
                }
            });

            // The entries are added in one batch after the worker task has finished.
            Symbols.AddRange(sortedList.Values);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format(StringResources.GetText350(), ex.Message));
        }
        finally
        {
            stopwatch.Stop();
            IsBusy = false;
        }
    }

    /// <summary>
    /// Find a symbol.
    /// </summary>
    public string GetSymbolName(long address)
    {
        // First, we check to see if this function has been cached.
        if (ProcessAnalyzer.Instance.Mono?.UsesIL2Cpp == true)
        {
            if (ProcessAnalyzer.Instance.Mono.Il2cppSymbols.GetReverseLookup().TryGetValue(address, out var name))
                return name;
        }

        // This is a linear scan for an exact address match; if several names share an address,
        // dictionary enumeration order decides which name is returned.
        foreach (var symbol in CustomSymbols)
        {
            if (symbol.Value == address)
            {
                return symbol.Key;
            }
        }

        // For example, with an entry at ImageBase 0x1000 and Size 0x200, address 0x1010 gives
        // offset 0x10 and returns "Name+0x10".
        if (!FindSymbol(address, out var symbolR, out var offset))
            return string.Empty;

        // An entry based at zero produces an empty string, as if no symbol had been found.
        if (symbolR.ImageBase == 0)
            return string.Empty;

        return $"{symbolR.Name}+0x{offset:X}";
    }

    private bool FindSymbol(long address, out ModuleEntry symbol, out long offset)
    {
        symbol = default;
        offset = 0;

        int left = 0;
        int right = Symbols.Count - 1;

        while (left <= right)
        {
            // Halving the difference keeps the sum from overflowing int.
            int mid = left + ((right - left) >> 1);
            var check = Symbols[mid];

            // The upper bound is inclusive, so an address exactly equal to ImageBase + Size still
            // counts as inside the entry.
            if (address > check.ImageBase + check.Size)
            {
                left = mid + 1; // Move to the right half
            }
            else if (address < check.ImageBase)
            {
                right = mid - 1; // Move to the left half
            }
            else
            {
                offset = address - check.ImageBase;
                symbol = check;

                return true;
            }
        }

        return false; // Value not found
    }

    /// <summary>
    /// The lookup order is IL2CPP, then custom symbols (case-insensitive through the dictionary
    /// comparer), then the first module entry whose name matches case-insensitively. An unknown
    /// name returns 0.
    /// </summary>
    public long GetSymbolAddress(ReadOnlySpan<char> symbol)
    {
        // First, we check to see if this function has been cached.
        if (ProcessAnalyzer.Instance.Mono?.UsesIL2Cpp == true && ProcessAnalyzer.Instance.Mono.Il2cppSymbols.TryGetValue(symbol.ToString(), out var addr))
        {
            return addr;
        }

        if (CustomSymbols.TryGetValue(symbol.ToString(), out var customSymbol))
        {
            return customSymbol;
        }

        // Now we enumerate.
        for (int i = 0; i < Symbols.Count; i++)
        {
            if (Symbols[i].Name.AsSpan().Equals(symbol, StringComparison.OrdinalIgnoreCase))
                return Symbols[i].ImageBase;
        }

        return default;
    }

    public void LoadSymbolFile(string scriptPath, string scriptDirectory, long baseAddress)
    {
        try
        {
            // A missing file is logged and the method returns before IsBusy is set.
            if (!File.Exists(scriptPath))
            {
                Logger.LogInfo(string.Concat("Symbol file not found: ", scriptPath, "."));
                return;
            }

            IsBusy = true;

            using var tr = new ElementCache(scriptPath);
            var symbols = new List<ModuleEntry>();
            var types = new List<NamedInstruction>();

            foreach (var symbol in tr.GetEntries())
            {
                // Each entry's address is baseAddress plus the value from ComputeHash, and its
                // size is the segment count cast to int.
                symbols.Add(new()
                {
                    Name = string.Concat(scriptDirectory, "+", symbol.FormatName(NameFormat.Qualified)),
                    ImageBase = baseAddress + (long)symbol.ComputeHash(),
                    Size = (int)symbol.GetSegmentCount()
                });
            }

            types.AddRange(SymbolFileReader.LoadModules(scriptPath));

            // Entries are collected first and added only after reading finishes, so a failure
            // while reading leaves both collections unchanged.
            Symbols.AddRange(symbols);
            Types.AddRange(types);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format(StringResources.GetText350(), ex.Message));
        }
        finally
        {
            IsBusy = false;
        }
    }

    public void Dispose()
    {
        // Only forces a garbage collection; the collections are not cleared.
        GC.Collect();
    }
}
