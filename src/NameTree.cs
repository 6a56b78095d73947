/*
 * What PairParser makes of quoted key/value text: the plain values of one block by key, and its
 * nested blocks by key, both in the order they were read. A key that repeats keeps its first
 * value or block.
 */
using System.Collections.Generic;

internal sealed class NameTree
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    private readonly Dictionary<string, NameTree> children = new Dictionary<string, NameTree>();

    public Dictionary<string, NameTree> GetChildren()
    {
        return children;
    }

    public Dictionary<string, string> GetValues()
    {
        return values;
    }

    /// <summary>
    /// The value stored under key in this block, or null when the block has no such value.
    /// </summary>
    public string FindValue(string key)
    {
        return values.TryGetValue(key, out string value) ? value : null;
    }
}
