/*
 * The debugger view of a RefList: its items as an array.
 */
using System;

internal sealed class CollectionDebugView
{
    private readonly RefList list;
    /// <summary>
    /// A null list throws ArgumentNullException, with the parameter name taken from the resource
    /// table.
    /// </summary>
    public CollectionDebugView(RefList list) { this.list = list ?? throw new ArgumentNullException(ResourceStringTable.GetString(105064186)); }
    /// <summary>
    /// Returns whatever list.ToArray() yields at the moment the debugger asks for the items.
    /// </summary>
    public CodeWriter2[] GetItems() { return list.ToArray(); }
}
