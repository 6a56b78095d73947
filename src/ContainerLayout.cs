/// <summary>
/// What a lighting device reports about itself; each kind of device has its own subclass.
/// </summary>
public abstract class ContainerLayout
{
}
