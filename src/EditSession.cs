/*
 * One LED of a ShapeContainer: its id, its rectangle on the device, the colour being edited for
 * the next refresh and the colour last sent to the device. Edits blend over the edited colour;
 * Commit marks the edited colour as sent, and the LED is dirty while the two differ.
 */
using System.Drawing;
using App;

public sealed class EditSession
{
    private readonly ShapeContainer owner;
    private readonly RectangleF bounds;
    private ArgbColor current = ArgbColor.Transparent();
    private ArgbColor committed = ArgbColor.Transparent();

    public EditSession(ShapeContainer owner, Fragment id, RectangleF bounds)
    {
        this.owner = owner;
        Id = id;
        this.bounds = bounds;
    }

    public Fragment Id { get; }

    public RectangleF GetBounds() => bounds;

    /// <summary>
    /// The colour the next refresh sends: the result of the edits since the last commit.
    /// </summary>
    public ArgbColor GetCurrent() => current;

    public bool IsDirty() => current != committed;

    /// <summary>
    /// Blends the colour over the edited one, so an opaque colour replaces it and a transparent
    /// one leaves it unchanged.
    /// </summary>
    public void ApplyEdit(ArgbColor color)
    {
        current = current.OverBlend(color);
    }

    public void Commit()
    {
        committed = current;
    }

    public void Reset()
    {
        current = ArgbColor.Transparent();
        committed = ArgbColor.Transparent();
    }
}
