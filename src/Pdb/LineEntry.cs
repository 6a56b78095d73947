/// <summary>
/// One line of a method's line table: the source file it is in (the offset of its entry in the
/// module's file checksums) and the line entry (code offset, line numbers, statement flag).
/// </summary>
public sealed class LineEntry : SequenceEntry
{
    private readonly uint file;
    private readonly SectionTable.Segment segment;

    public LineEntry(uint file, SectionTable.Segment segment)
    {
        this.file = file;
        this.segment = segment;
    }

    public uint GetFile()
    {
        return file;
    }

    public SectionTable.Segment GetSegment()
    {
        return segment;
    }
}
