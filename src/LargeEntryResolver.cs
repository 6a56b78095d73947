/// <summary>
/// Turns a resolved target into an Entry when a process is attached and the target is at least
/// 0x10000. The Entry is described through ProcessAnalyzer and flagged Module if a loaded module
/// contains the address, otherwise Dynamic. The Resolver interface call forwards here.
/// </summary>
internal sealed class LargeEntryResolver : Resolver
{
    public bool TryCreateLargeEntry(in CodeWriter2 dec, int reg, int off, ulong target, int minSize, out Entry addr)
    {
        addr = default(Entry);
        if ((long)target < 0x10000) { return false; }
        if (!App.ProcessAnalyzer.Instance.Attached)
            return false;
        if (minSize <= 4)
        {
            // When minSize is 4 or less the target is truncated to int, so it must also pass the
            // 0x10000 test after truncation. For example, 0x1_0000_0005 truncates to 5 and is
            // rejected.
            if ((int)target < 0x10000) return false;
            addr = new Entry(target, App.ProcessAnalyzer.Instance.DescribeAddress((int)target, true, true), (App.ProcessAnalyzer.Instance.Modules?.FindModule((int)target, false) != null ? Flag.Module : Flag.Dynamic).ToTextKind());
            return true;
        }
        addr = new Entry(target, App.ProcessAnalyzer.Instance.DescribeAddress((long)target, true, true), (App.ProcessAnalyzer.Instance.Modules?.FindModule((long)target, false) != null ? Flag.Module : Flag.Dynamic).ToTextKind());
        return true;
    }

    bool Resolver.TryGetSymbol(in CodeWriter2 instruction, int reg, int off, ulong target, int minSize, out Entry addr)
        => this.TryCreateLargeEntry(in instruction, reg, off, target, minSize, out addr);
}
