/// <summary>
/// Base of the readers of a program's debug symbols.
/// </summary>
public abstract class SymbolReaderBase
{
}
