/// <summary>How the disassembler colours a resolved address of each Flag.</summary>
internal static class FlagExtensions
{
    /// <summary>An address in a loaded module reads as a function, one in dynamic memory as data.</summary>
    public static global::Iced.Intel.FormatterTextKind ToTextKind(this Flag flag)
    {
        return flag == Flag.Module ? global::Iced.Intel.FormatterTextKind.Function : global::Iced.Intel.FormatterTextKind.Data;
    }
}
