/*
 * A lighting layer: a set of LED edit sessions painted by an optional layout element, applied in
 * ascending ZIndex order; it carries timed components like every IItemSource2.
 */
using System.Collections.Generic;

public interface Layer : IItemSource2<Layer>
{
    int ZIndex { get; set; }

    IEnumerable<EditSession> GetEditSessions();

    ILayoutElement GetLayoutElement();
}
