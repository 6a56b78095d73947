/*
 * Builds symbol lists for a module and reads named records with their references. LoadSymbols
 * first tries a side file beside the module, then a single name-matched file in the same folder.
 * It reads that file's entries and columns as module-relative symbols, or falls back to
 * ReadBinarySymbols. The readers are lazy iterators, so a symbol file is opened only when its
 * result is enumerated. ReadEntries flattens bindings depth-first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal static partial class SymbolFileReader
{
    /// <summary>
    /// Orders module entries by ascending ImageBase.
    /// </summary>
    private static readonly OffsetComparer Comparer = new OffsetComparer();

    public static IEnumerable<ModuleEntry> LoadSymbols(ModuleInfo module, bool useSymbolFile)
    {
        string path = Path.ChangeExtension(module.FilePath, ResourceStringTable.GetString(105093142));
        if (!File.Exists(path))
        {
            // The fallback file is used only when exactly one file matches, and only when that
            // file has no sibling with the other extension. Zero or several matches keep the
            // original path, which then fails the existence check below.
            string[] files = Directory.GetFiles(Path.GetDirectoryName(module.FilePath), module.GetName() + ResourceStringTable.GetString(105093149));
            if (files.Length == 1)
            {
                if (!File.Exists(Path.ChangeExtension(files[0], ResourceStringTable.GetString(104993718))))
                {
                    path = files[0];
                }
            }
        }
        // The non-short-circuit & always evaluates File.Exists. If either the file is missing or
        // useSymbolFile is false, the binary reader is used.
        if (!(File.Exists(path) & useSymbolFile))
        {
            return ReadBinarySymbols(module);
        }
        return ReadSymbolFile(module, path);
    }

    private static IEnumerable<ModuleEntry> ReadSymbolFile(ModuleInfo module, string path)
    {
        // The cache is disposed only when both loops finish or the caller disposes the enumerator
        // early.
        using (ElementCache cache = new ElementCache(path))
        {
            foreach (ArchiveEntry2 entry in cache.GetEntries())
            {
                // Each name is the module name, a separator and the full name. The address is an
                // offset added to the module's base address.
                yield return new ModuleEntry
                {
                    Name = string.Concat(module.GetName(), ResourceStringTable.GetString(105045964), entry.FormatName(NameFormat.FullName)),
                    ImageBase = module.GetBaseAddress() + (long)entry.ComputeHash(),
                    Size = (int)entry.GetSegmentCount()
                };
            }
            foreach (ColumnView column in cache.GetColumns())
            {
                // Columns carry no size, so Size is zero.
                yield return new ModuleEntry
                {
                    Name = string.Concat(module.GetName(), ResourceStringTable.GetString(105045964), column.FormatName(NameFormat.FullName)),
                    ImageBase = module.GetBaseAddress() + (long)column.GetOffset(),
                    Size = 0
                };
            }
        }
    }

    public static IEnumerable<NamedInstruction> LoadModules(string fileName)
    {
        string path = Path.ChangeExtension(fileName, ResourceStringTable.GetString(105093142));
        if (!File.Exists(path))
        {
            return Enumerable.Empty<NamedInstruction>();
        }
        return ReadLineRecords(path);
    }

    private static IEnumerable<NamedInstruction> ReadLineRecords(string path)
    {
        ElementCache cache = new ElementCache(path);
        foreach (ModuleExport export in cache.GetVisibleItems())
        {
            NamedInstruction named = export as NamedInstruction;
            // Skips items that are not NamedInstruction. Because the address is unsigned, the <= 0
            // test matches only address zero.
            if (named == null || named.GetAddress() <= 0ul)
            {
                continue;
            }
            yield return named;
        }
    }

    public static IEnumerable<SlotReference> ReadEntries(NamedInstruction instruction)
    {
        // Each binding's target is walked first, so slots from referenced records come before this
        // record's own nodes. The cast throws InvalidCastException if a target is not a
        // NamedInstruction.
        foreach (BindingView binding in instruction.GetBindings())
        {
            NamedInstruction target = (NamedInstruction)(object)binding.Target;
            foreach (SlotReference slot in ReadEntries(target))
            {
                yield return slot;
            }
        }
        foreach (SlotReference slot in instruction.GetNodes())
        {
            yield return slot;
        }
    }

    private sealed class OffsetComparer : IComparer<ModuleEntry>
    {
        public int Compare(ModuleEntry x, ModuleEntry y)
        {
            // Compares by ImageBase alone, so entries at equal addresses compare as equal.
            return x.ImageBase.CompareTo(y.ImageBase);
        }
    }
}
