/// <summary>
/// A colour correction that a layout element applies to each colour before it scales brightness
/// and alpha.
/// </summary>
public interface ColorModifier
{
    void Apply(ArgbColor color);
}
