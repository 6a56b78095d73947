/// <summary>
/// The device information of a lighting device whose LEDs are read as regions (RegionCollection).
/// </summary>
public sealed class Context : ContainerLayout
{
}
