/*
 * A screen element made of a list of LEDs. The constructor takes the LEDs; RemoveItems drops LEDs
 * by id or by session.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App;

public sealed class ItemSet2 : ScreenElement
{
    private readonly List<EditSession> sessions = new List<EditSession>();

    public ItemSet2(ContainerBase owner, bool bind, IEnumerable<EditSession> items)
        : base(owner, bind)
    {
        if (items != null)
        {
            sessions.AddRange(items.Where(item => item != null).Distinct());
        }
    }

    public override IEnumerable<EditSession> GetEditSessions() => new ReadOnlyCollection<EditSession>(sessions);

    public void RemoveItems(Fragment[] fragments)
    {
        sessions.RemoveAll(session => fragments.Contains(session.Id));
    }

    public void RemoveItems(EditSession[] items)
    {
        sessions.RemoveAll(session => items.Contains(session));
    }
}
