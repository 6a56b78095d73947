/// <summary>
/// A key of the lighting keyboard's grid: the row in the high byte and the column in the low
/// byte, so 0x0001 is the top row's second cell (Escape). 0xFFFF stands for no key.
/// </summary>
public enum ReferenceKey
{
}
