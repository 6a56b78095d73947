internal struct IntPair
{
    internal readonly int First;

    internal readonly int Second;
}
