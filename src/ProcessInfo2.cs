/*
 * The process ProcessAnalyzer is attached to.
 */
using System.Diagnostics;

internal sealed class ProcessInfo2
{
    public readonly Process NativeProcess;

    public ProcessInfo2(Process process)
    {
        NativeProcess = process;
    }
}
