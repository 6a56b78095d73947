/*
 * Abstract base for layered screen elements that serves as its own Layer host, remembers the
 * ContainerBase it belongs to, and carries an assignable ILayoutElement and a z-order value;
 * derived types supply their edit sessions.
 */
using System.Collections.Generic;

public abstract class ScreenElement : TimerCollection<Layer>, Layer, IItemSource2<Layer> {
    private readonly ContainerBase owner;
    private ILayoutElement layer;
    private int zIndex;

    public abstract IEnumerable<EditSession> GetEditSessions();

    protected ScreenElement(ContainerBase owner, bool bind = true) {
        this.owner = owner;

        // This call runs before any derived constructor body has executed; passing false skips it.
        if (bind)
            SourceExtensions.IsBound(this);
    }


    protected override Layer GetHost() {
        return this;
    }


    public ContainerBase GetOwner() {
        return owner;
    }


    public ILayoutElement GetLayoutElement() {
        return layer;
    }


    public void SetLayer(ILayoutElement value) {
        layer = value;
    }


    public int ZIndex {
        get {
            return zIndex;
        }
        set {
            zIndex = value;
        }
    }
}
