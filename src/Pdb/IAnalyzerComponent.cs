/// <summary>
/// Marks a component that works alongside the process analyzer.
/// </summary>
public interface IAnalyzerComponent
{
}
