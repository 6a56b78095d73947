/*
 * Exposes component entries from the shared ItemProvider2 instance through a COM-visible class. A
 * caller can get all entries, as a plain or a typed sequence, or filter them by three optional
 * integers and a text, receiving either a sequence or the first match. Each call fetches the
 * instance again, and the class keeps no state of its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// The fixed Guid gives the class a stable COM identity, and EditorBrowsable hides it from editor
/// suggestions.
/// </summary>
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
[Guid("CD7CBD7D-7204-473c-AA2A-2B9622CFC6CC")]
[global::System.Runtime.InteropServices.ComVisible(true)]
public sealed class EntryProvider
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IEnumerable GetItems() => ItemProvider2.GetInstance().GetEntries();

    [EditorBrowsable(EditorBrowsableState.Never)]
    public IEnumerable<ComponentInfo> GetEntries() => ItemProvider2.GetInstance().GetEntries();

    [EditorBrowsable(EditorBrowsableState.Never)]
    public IEnumerable<ComponentInfo> GetEntries(int? value1, int? value2, int? value3, string text)
    {
        int? num = value1;
        int? num2 = value2;
        int? num3 = value3;
        return ItemProvider2.GetInstance().GetEntriesByCriteria(num, num2, num3, text);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public ComponentInfo GetEntry(int? value1, int? value2, int? value3, string text)
    {
        int? num = value1;
        int? num2 = value2;
        int? num3 = value3;
        return ItemProvider2.GetInstance().FindFirstEntry(num, num2, num3, text);
    }
}
