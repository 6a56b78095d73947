/*
 * ShapeContainer as a ContainerBase: screen elements attach and detach as its layers.
 */
public abstract partial class ShapeContainer
{
    public override bool Contains(ScreenElement element) => AddLayer(element);

    public override bool ContainsLegacy(ScreenElement element) => RemoveLayer(element);
}
