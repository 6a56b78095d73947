/*
 * What the scanner, the value editors and the disassembler's symbol resolver ask of the attached
 * process: whether one is attached, which module holds an address, how to write an address, and
 * the committed regions of its address space.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace App
{
    internal sealed partial class ProcessAnalyzer
    {
        /// <summary>True while a process is attached and still runs.</summary>
        public bool Attached => TargetProcess != null && Modules != null && Modules.IsActive;

        /// <summary>
        /// Reads an address typed as hex, with or without "0x"; 0 for text that is no address.
        /// </summary>
        public static long ParseHexAddress(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return 0;
            string digits = text.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                digits = digits.Substring(2);
            return long.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out long address) ? address : 0;
        }

        /// <summary>
        /// The address as text: with moduleRelative, "module+offset" when a loaded module holds it;
        /// otherwise the address itself. hex writes the numbers in hexadecimal, else in decimal.
        /// </summary>
        public string DescribeAddress(long address, bool moduleRelative, bool hex)
        {
            string format = hex ? "X" : "D";
            if (moduleRelative)
            {
                ProcessModule module = Modules?.FindModule(address, false);
                if (module != null)
                    return module.ModuleName + "+" + (address - (long)module.BaseAddress).ToString(format, CultureInfo.InvariantCulture);
            }
            return address.ToString(format, CultureInfo.InvariantCulture);
        }
    }

    internal sealed partial class ProcessMemoryManager
    {
        private const uint MemCommit = 0x1000;

        /// <summary>
        /// The loaded module whose image holds address, or null. refresh reads the module list
        /// anew instead of using the one the Process object cached.
        /// </summary>
        public ProcessModule FindModule(long address, bool refresh)
        {
            try
            {
                if (refresh)
                    process.Refresh();
                foreach (ProcessModule module in process.Modules)
                {
                    long start = module.BaseAddress;
                    if (address >= start && address < start + module.ModuleMemorySize)
                        return module;
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            return null;
        }

        /// <summary>The committed regions of the process, from the lowest address up.</summary>
        public IEnumerable<MemoryRegionView> GetRegions()
        {
            long address = 0;
            while (true)
            {
                NativeMethods2.MemoryRegionInfo info = GetRegionInfo(address);
                if (info.RegionSize == 0)
                    yield break;
                if (info.State == MemCommit)
                    yield return new MemoryRegionView(info);
                long next = (long)info.BaseAddress + (long)info.RegionSize;
                if (next <= address)
                    yield break;
                address = next;
            }
        }
    }
}
