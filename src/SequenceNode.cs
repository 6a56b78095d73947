/*
 * Node in a flat, ordered entry list held by layoutInfo, with index as its position. Children and
 * next node are computed lazily on first access through static factories shared by all nodes. The
 * base span methods return 0, so a plain node has no next node and no children unless a subclass
 * overrides them.
 */
using System;
using System.Collections.Generic;

public class SequenceNode
{
    private int index;
    private OpCode owner;
    public static readonly SequenceNode[] EmptyChildren = new SequenceNode[0];
    private ResourceIndex layoutInfo;
    private LazyValue<SequenceNode, SequenceNode> nextNode;
    private LazyValue<SequenceNode[], SequenceNode> childNodes;
    /// <summary>
    /// The factories call private finders, so every node computes its next node and children the
    /// same way.
    /// </summary>
    private static readonly Func<SequenceNode, SequenceNode> nextNodeFactory = (SequenceNode node) => node.FindNextNode();
    private static readonly Func<SequenceNode, SequenceNode[]> childNodesFactory = (SequenceNode node) => node.CollectChildNodes();
    public SequenceNode()
    {
        nextNode = new LazyValue<SequenceNode, SequenceNode>(this, nextNodeFactory);
        childNodes = new LazyValue<SequenceNode[], SequenceNode>(this, childNodesFactory);
    }
    public ResourceIndex GetLayoutInfo()
    {
        return layoutInfo;
    }
    protected void SetLayoutInfo(ResourceIndex value)
    {
        layoutInfo = value;
    }
    public int GetIndex()
    {
        return index;
    }
    protected void SetIndex(int value)
    {
        index = value;
    }
    public OpCode GetOwner()
    {
        return owner;
    }
    protected void SetOwner(OpCode value)
    {
        owner = value;
    }
    public SequenceNode GetNextNode()
    {
        return nextNode.Value;
    }
    private void SetNextNode(SequenceNode node)
    {
        nextNode.Value = node;
    }
    public SequenceNode[] GetChildNodes()
    {
        return childNodes.Value;
    }
    protected virtual long GetSpanEnd()
    {
        return 0L;
    }
    protected virtual long GetSpanLength()
    {
        return 0L;
    }
    private SequenceNode FindNextNode()
    {
        long offset = GetSpanLength();
        // A span length of zero or less means there is no following node.
        if (offset <= 0)
        {
            return null;
        }
        return GetLayoutInfo().GetItemByOffset(offset);
    }
    private int GetEndIndex()
    {
        long end = GetSpanEnd();
        IReadOnlyList<VersionedEntry> entries = GetLayoutInfo().GetEntries();
        int position = GetIndex() + 1;
        // Scans forward while each entry's Flags value lies below this node's span end; with end
        // 0, it stops right at index plus 1.
        while (position < entries.Count && (long)entries[position].Flags < end)
        {
            position++;
        }
        return position;
    }
    private SequenceNode[] CollectChildNodes()
    {
        int first = GetIndex() + 1;
        int end = GetEndIndex();
        int count = end - first;
        if (count <= 0)
        {
            return EmptyChildren;
        }
        List<SequenceNode> children = new List<SequenceNode>(count);
        int position = first;
        // Jumps past each child's own descendants: with index 3 and end 6, a child at 4 that ends
        // at 6 makes 4 the only child.
        while (position < end)
        {
            SequenceNode child = GetLayoutInfo()[position];
            children.Add(child);
            // The child's next node is overwritten with this parent, so its own lazy lookup no
            // longer applies.
            child.SetNextNode(this);
            position = child.GetEndIndex();
        }
        return children.ToArray();
    }
}
