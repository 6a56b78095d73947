using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A managed method of a module (S_GMANPROC, S_LMANPROC) as an item source: its metadata token as
/// the count, its block scopes as entries and the lines of its line table as attributes.
/// </summary>
public sealed class ClassView : IItemSource
{
    private readonly ContainerReader owner;
    private readonly ImageItemReader method;
    private readonly TableView module;

    internal ClassView(ContainerReader owner, ImageItemReader method, TableView module)
    {
        this.owner = owner;
        this.method = method;
        this.module = module;
    }

    public ContainerReader GetOwner()
    {
        return owner;
    }

    public ImageItemReader GetMethod()
    {
        return method;
    }

    public TableView GetModule()
    {
        return module;
    }

    public int GetCount()
    {
        return (int)method.GetToken();
    }

    public IReadOnlyList<ScopeBase> GetEntries()
    {
        return method.GetChildNodes().OfType<RecordSnapshot>().Select(block => (ScopeBase)new BlockScope(block)).ToList();
    }

    /// <summary>
    /// The lines of the module's line tables that start at the method's address.
    /// </summary>
    public IReadOnlyList<SequenceEntry> GetAttributes()
    {
        List<SequenceEntry> lines = new List<SequenceEntry>();
        SectionIndex sections = module.GetResources();
        if (sections == null)
        {
            return lines;
        }
        foreach (SectionTable table in sections.GetLines())
        {
            if (table.GetOffset() != method.GetOffset() || table.GetCount() != method.GetSegment())
            {
                continue;
            }
            foreach (SectionTable.Block block in table.GetSections())
            {
                foreach (SectionTable.Segment segment in block.Segments)
                {
                    lines.Add(new LineEntry(block.Id, segment));
                }
            }
        }
        return lines;
    }
}
