/*
 * One price of the price list: the plan's name and its price as shown.
 */
public sealed class PriceOption
{
    public string Name { get; set; }

    public string Value { get; set; }
}
