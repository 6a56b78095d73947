/*
 * The search the RefList members Contains, IndexOf and Remove go through.
 */
public sealed partial class RefList {
    /// <summary>
    /// Index of the first live entry equal to value, or -1.
    /// </summary>
    public int IndexOfItem(in CodeWriter2 value) { return System.Array.IndexOf(items, value, 0, length); }
}
