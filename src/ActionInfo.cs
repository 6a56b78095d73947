/// <summary>
/// What a breakpoint does when it is hit: record the instruction once per thread and count its
/// hits (BreakpointEntry.RecordHit), trace the thread from there (RecordTrace), or single-step it
/// (RecordStep).
/// </summary>
public enum ActionInfo
{
	Record,
	Trace,
	Step,
}
